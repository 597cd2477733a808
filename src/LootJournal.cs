/*
 * Shows a list of timed text messages in a child Text component and hides itself once they have
 * all expired. AddText appends a message with baseTime seconds to live and refreshes at once.
 * SlowUpdate, repeated every slowUpdateRate seconds from Start, counts down each message, rebuilds
 * the text from the remaining ones and calls Hide when none remain.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;

public class LootJournal : MonoBehaviour {
    /// <summary>
    /// Created on first access, so AddText can add messages before Start has run.
    /// </summary>
    private List<LootMessage> _messages;
    public List<LootMessage> messages {
        get {
            if (_messages==null) {
                _messages = new List<LootMessage>();
            }
            return _messages;
        }
    }

    /// <summary>
    /// Cached on first use, taken from the first Text found on this object or its children.
    /// </summary>
    private Text _text;
    public Text text {
        get {
            if (_text==null) {
                _text = GetComponentInChildren<Text>();
            }
            return _text;
        }
    }

    public float baseTime = 5f;
    public float slowUpdateRate = 1f;

    // Use this for initialization
    void Start () {
        if (messages.Count>0) {
            messages.Clear();
        }
        foreach (LootMessage m in messages) {
            m.time = baseTime;
        }

        InvokeRepeating("SlowUpdate", slowUpdateRate, slowUpdateRate);
    }

    void SlowUpdate() {
        // Timers only count down while the object is active in the hierarchy.
        if (gameObject.activeInHierarchy) {
            StringBuilder joined = new StringBuilder();
            for (int i = 0; i<messages.Count; i++) {
                // AddText also runs this at once, so a message added with baseTime 5 and rate 1
                // drops to 4 immediately, stays visible at 3, 2 and 1 on later ticks, and is
                // removed when it reaches 0.
                messages[i].time -= slowUpdateRate;
                if (messages[i].time>0) {
                    joined.AppendLine(messages[i].text);
                } else {
                    messages.RemoveAt(i);
                    // Steps back so the element that shifted into index i is not skipped.
                    i--;
                }
            }

            if (messages.Count>0) {
                text.text = joined.ToString();
            } else {
                Hide();
            }
        }
    }

    public void Hide() {
        messages.Clear();
        gameObject.SetActive(false);
    }

    public void AddText(string str, bool on) {
        // With on false the message is still stored, but SlowUpdate skips counting until the
        // object is active again.
        gameObject.SetActive(on);
        AddText(str);
    }
    public void AddText(string str) {
        messages.Add(new LootMessage(str, baseTime));
        SlowUpdate();
    }
}

[System.Serializable]
public class LootMessage {

    public string text;
    public float time;

    public LootMessage() { }
    public LootMessage(string txt, float tm) {
        text = txt;
        time = tm;
    }

}
