/// <summary>
/// 激励视频回调: handed to ADManager.showVideo(ADCallback, index) by its caller; each answer carries that index.
/// </summary>
public interface ADCallback
{
    void onVideoComplete(int index);
    void onVideoFailed(int index);
    void onVideoClose(int index);
    void onVideoShow(int index);
}
