// Stand-in for UnityEngine.Application, SystemLanguage, Screen and Handheld (Unity engine): data folder, language, safe area; OpenURL and Vibrate print what they would do.
using System;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        French = 14,
        German = 15,
        Japanese = 22,
        Korean = 23
    }

    public static class Application
    {
        // 环境变量 GAME_DATA_DIR，否则 <工作目录>/Data
        public static string persistentDataPath
        {
            get
            {
                // Unity's persistentDataPath reads no environment variable and points to a fixed
                // folder chosen per platform and app.
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Directory.GetCurrentDirectory(), "Data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        // LANGUAGE 或 LANG：zh/ja/fr/ko/de 开头的取对应语言，其余英语
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANGUAGE");
                if (string.IsNullOrEmpty(lang))
                    lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
                lang = lang.ToLowerInvariant();
                if (lang.StartsWith("zh")) return SystemLanguage.Chinese;
                if (lang.StartsWith("ja")) return SystemLanguage.Japanese;
                if (lang.StartsWith("fr")) return SystemLanguage.French;
                if (lang.StartsWith("ko")) return SystemLanguage.Korean;
                if (lang.StartsWith("de")) return SystemLanguage.German;
                return SystemLanguage.English;
            }
        }

        public static void OpenURL(string url)
        {
            EngineLoop.Print("OpenURL " + url);
        }
    }

    public static class Screen
    {
        public static Rect safeArea
        {
            // Fixed at 1080 by 1920 from the origin on any display, whereas Unity reports the
            // device's real safe area, which can leave out notches and bars.
            get { return new Rect(0, 0, 1080, 1920); }
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            EngineLoop.Print("Vibrate");
        }
    }
}
