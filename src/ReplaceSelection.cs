/*
 * MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ReplaceSelection : MonoBehaviour{
}
