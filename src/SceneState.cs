/// <summary>
/// Lists the scene stages: loading, load failure, title and play.
/// </summary>
public enum SceneState
{
	loading, loadingFailed, title, playing
}
