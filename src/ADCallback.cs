/// <summary>
/// Receives notifications that a video was shown, completed, failed or closed, each with an integer
/// argument.
/// </summary>
public interface ADCallback
{
    void onVideoComplete(int i);
    void onVideoFailed(int i);
    void onVideoClose(int i);
    void onVideoShow(int i);
}
