namespace Belsavel.Levels
{
	/// <summary>
	/// Makes the app's own level-progress message for a level played for the first time.
	/// </summary>
	public interface ILevelProgressFactory
	{
		ILevelProgressMessage MakeLevelProgress();
	}
}
