namespace ValnoVik
{
	/// <summary>
	/// The wires game's grid: the pipes game's grid, whose win has no truck to send off; the wires
	/// game ends and the grid's own result panel shows.
	/// </summary>
	sealed class WireGrid : PipeGrid
	{
		public override void Won()
		{
			MiniGameRefillWires.instance.HidePanel();
			resultPanel.ShowPanel(3);
		}
	}
}
