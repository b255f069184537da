namespace MacroEditor2.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MacroEditor2.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、現在のスレッドの CurrentUICulture
        ///   プロパティをすべてのリソース検索に対してオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   ファイルを開く? に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string ファイルを開く {
            get {
                return ResourceManager.GetString("ファイルを開く", resourceCulture);
            }
        }
        
        /// <summary>
        ///   マクロ切り替え? に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string マクロ切り替え {
            get {
                return ResourceManager.GetString("マクロ切り替え", resourceCulture);
            }
        }
        
        /// <summary>
        ///   マクロ定義ファイルが不正です? に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string マクロ定義ファイルが不正です {
            get {
                return ResourceManager.GetString("マクロ定義ファイルが不正です", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保存確認? に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string 保存確認 {
            get {
                return ResourceManager.GetString("保存確認", resourceCulture);
            }
        }

        /// <summary>
        ///   変更されています保存しますか? に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string 変更されています保存しますか {
            get {
                return ResourceManager.GetString("変更されています保存しますか", resourceCulture);
            }
        }
        
        /// <summary>
        ///   直接入力? に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string 直接入力 {
            get {
                return ResourceManager.GetString("直接入力", resourceCulture);
            }
        }
        
        /// <summary>
        ///   複雑なマクロ? に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string 複雑なマクロ {
            get {
                return ResourceManager.GetString("複雑なマクロ", resourceCulture);
            }
        }
    }
}
