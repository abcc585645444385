/*
 * Runs AndroidMainfestScript against small copies of the Android manifest and the project settings
 * made in a temporary working directory, and compares every line written back. Only the package,
 * key, orientation, names and versions are expected to change.
 */
using System;
using System.IO;
using Xunit;

public class EditorTests
{
    [Fact]
    public void EditorHelperWritesTheManifestAndProjectSettings()
    {
        string home = Environment.CurrentDirectory;
        // The files sit at paths relative to the working directory, so the test moves it to a
        // fresh temp folder; that change is process-wide, which the assembly's serial test setting
        // covers.
        Environment.CurrentDirectory = Directory.CreateTempSubdirectory().FullName;
        try
        {
            string manifest = Path.Combine("Assets", "Plugins", "Android", "AndroidManifest.xml");
            string settings = Path.Combine("ProjectSettings", "ProjectSettings.asset");
            Directory.CreateDirectory(Path.GetDirectoryName(manifest));
            Directory.CreateDirectory(Path.GetDirectoryName(settings));
            File.WriteAllLines(manifest, new[] { "<application android:label=\"Game\">",
                "<meta-data android:name=\"Package_Name\" android:value=\"old.pkg\" />",
                "<meta-data android:name=\"UMENG_APPKEY\" android:value=\"oldkey\" />",
                "<activity android:screenOrientation=\"portrait\">" });
            File.WriteAllLines(settings, new[] { "PlayerSettings:", "  companyName: OldCo", "  productName: Old",
                "  applicationIdentifier:", "    Android: old.pkg", "  bundleVersion: 0.3", "  AndroidBundleVersionCode: 7",
                "  scriptingBackend:", "    Android: 1" });

            AndroidMainfestScript helper = AndroidMainfestScript.getInstance();
            helper.init_pkg_value("com.new.game", "KEY1");
            helper.init_pkg_value1("NewGame", "NewCo", "com.new.game");

            // Package and key values are replaced, portrait becomes landscape, and the other
            // manifest lines stay as they were.
            Assert.Equal(new[] { "<application android:label=\"Game\">",
                "<meta-data android:name=\"Package_Name\" android:value=\"com.new.game\" />",
                "<meta-data android:name=\"UMENG_APPKEY\" android:value=\"KEY1\" />",
                "<activity android:screenOrientation=\"landscape\">" }, File.ReadAllLines(manifest));
            // Names and identifier take the given values, versions reset to 1.0 and 1, and
            // scriptingBackend is left alone.
            Assert.Equal(new[] { "PlayerSettings:", "  companyName: NewCo", "  productName: NewGame",
                "  applicationIdentifier:", "    Android: com.new.game", "  bundleVersion: 1.0", "  AndroidBundleVersionCode: 1",
                "  scriptingBackend:", "    Android: 1" }, File.ReadAllLines(settings));
        }
        finally
        {
            // Restored even on failure, so later tests see the original directory.
            Environment.CurrentDirectory = home;
        }
    }
}
