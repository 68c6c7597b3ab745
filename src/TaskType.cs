/// <summary>
/// Mission task kinds; playerControl reports Steal progress after each theft.
/// </summary>
public enum TaskType {
	Steal,
	Break,
	Rob,
	KnockoutCustomer,
	KillPolice,
	Boss,
	Leave,
	None
}
