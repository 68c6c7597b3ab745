using UnityEngine;

namespace FyberPlugin
{
	public enum UserGender
	{ // Represents the user gender
		male,
		female,
		other
	}

	/// <summary>
	/// Ad-targeting categories. Member order sets the underlying numbers, so add new members only
	/// at the end.
	/// </summary>
	public enum UserEducation
	{ // Represents the user education level
		other, none, high_school, in_college, some_college, associates, bachelors, masters, doctorate
	}

	public enum UserEthnicity
	{ // Represents the user ethnicity
		asian, black, hispanic, indian, middle_eastern, native_american, pacific_islander, white, other
	}

	public enum UserMaritalStatus
	{ // Represents the user marital status
		single, relationship, married, divorced, engaged
	}

	public enum UserSexualOrientation
	{ // Represents the user sexual orientation
		straight, bisexual, gay, unknown
	}

	public enum UserConnection
	{ // Represents the user connection type
		wifi, three_g
	}
}

	/// <summary>
	/// AppType is declared in the global namespace, outside FyberPlugin.
	/// </summary>
	public enum AppType {
		GooglePlay_iOsFree,
		Amazon_iOsFull
	}
