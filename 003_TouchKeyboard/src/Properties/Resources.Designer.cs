namespace TouchKeyboard.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [CompilerGenerated, DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static Icon IconGuard
        {
            get
            {
                return (Icon) ResourceManager.GetObject("IconGuard", resourceCulture);
            }
        }

        internal static Icon iconMini
        {
            get
            {
                return (Icon) ResourceManager.GetObject("iconMini", resourceCulture);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("TouchKeyboard.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        internal static string マクロ定義ファイルが不正ですファイルを確認してください
        {
            get
            {
                return ResourceManager.GetString("マクロ定義ファイルが不正ですファイルを確認してください", resourceCulture);
            }
        }

        internal static string マクロ定義ファイルが不正です
        {
            get
            {
                return ResourceManager.GetString("マクロ定義ファイルが不正です", resourceCulture);
            }
        }

        internal static string マクロ定義ファイルが見つかりません
        {
            get
            {
                return ResourceManager.GetString("マクロ定義ファイルが見つかりません", resourceCulture);
            }
        }

        internal static string 一部設定変更はTouchKeyの再起動後に有効になります
        {
            get
            {
                return ResourceManager.GetString("一部設定変更はTouchKeyの再起動後に有効になります", resourceCulture);
            }
        }
    }
}
