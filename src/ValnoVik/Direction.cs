namespace ValnoVik
{
	/// <summary>
	/// The sides of a grid cell as bit flags, so a pipe's or a mirror's open sides combine with |
	/// and are taken apart with &amp; ~.
	/// </summary>
	[System.Flags]
	internal enum Direction
	{
		None = 0,
		Top = 1,
		Left = 2,
		Bottom = 4,
		Right = 8
	}
}
