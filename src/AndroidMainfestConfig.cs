/**
 * 改变包package name工具的配置文件
 */
public class AndroidMainfestConfig
{
   /// <summary>
   /// Read once by AndroidMainfestScript's field initializers; true makes init_pkg_value write
   /// landscape into the manifest's screenOrientation, false writes portrait.
   /// </summary>
   public static bool islandscape=false;
    public static string companeName = "aaaaaaaaaaa";
    public static string productName = "aaaaaaaaaaa";
    public static string packageName = "aaaaaaaaaaa";
    public static string umentKey = "aaaaaaaaaaa";
    public static string chinese_productName = "画画大脑洞";
    public static string chinese_packageName = "com.example.hhdnd";
    public static string chinese_umentKey = "aaaaaaaaaaa";
}
