using UnityEngine;

namespace Analytics
{
	/// <summary>
	/// Represents users' gender
	/// </summary>
	public enum UserGender
	{
		/// <summary>
		/// Not set
		/// </summary>
		None = 0,
		/// <summary>
		/// Male gender
		/// </summary>
		Male = 1,
		/// <summary>
		/// Female gender
		/// </summary>
		Female = 2
	}
}
