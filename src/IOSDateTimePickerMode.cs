/// <summary>
/// Picker modes starting at 1, so Date is 2, DateAndTime 3 and CountdownTimer 4.
/// </summary>
public enum IOSDateTimePickerMode
{
	Time = 1,
	Date,
	DateAndTime,
	CountdownTimer
}
