/// <summary>
/// Static build settings (orientation, names, package identifiers and keys) that each new
/// AndroidMainfestScript copies into its own fields.
/// </summary>
public class AndroidMainfestConfig
{
    public static bool islandscape = true;
    public static string companeName = "aaaaaaaaaaa";
    public static string productName = "aaaaaaaaaaa";
    public static string packageName = "aaaaaaaaaaa";
    public static string umentKey = "aaaaaaaaaaa";
    public static string chinese_productName = "撞车模拟器2";
    public static string chinese_packageName = "com.misatra.zcmnq2";
    public static string chinese_umentKey = "YOUR_UMENG_APPKEY";
}
