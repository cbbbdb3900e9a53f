namespace prireVan.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("prireVan.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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
        ///   'パフパフー' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Blast {
            get {
                return ResourceManager.GetString("Blast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   'ここに移動' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Move {
            get {
                return ResourceManager.GetString("Move", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '上へ移動' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MoveUp {
            get {
                return ResourceManager.GetString("MoveUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '右へ移動' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MoveRight {
            get {
                return ResourceManager.GetString("MoveRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '左へ移動' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MoveLeft {
            get {
                return ResourceManager.GetString("MoveLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '下へ移動' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string MoveDown {
            get {
                return ResourceManager.GetString("MoveDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   'タイトル' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '著者名' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Author {
            get {
                return ResourceManager.GetString("Author", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '出版社' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Publisher {
            get {
                return ResourceManager.GetString("Publisher", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '発刊日' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PublicationDates {
            get {
                return ResourceManager.GetString("PublicationDates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   'ID' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ID {
            get {
                return ResourceManager.GetString("ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   'パス' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Path {
            get {
                return ResourceManager.GetString("Path", resourceCulture);
            }
        }
        
        /// <summary>
        ///   'CoverImage' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CoverImage {
            get {
                return ResourceManager.GetString("CoverImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '読者フィールド' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ReaderField {
            get {
                return ResourceManager.GetString("ReaderField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '{0} メガ' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Megabytes {
            get {
                return ResourceManager.GetString("Megabytes", resourceCulture);
            }
        }

        /// <summary>
        ///   '{0} キロ' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Kilobytes {
            get {
                return ResourceManager.GetString("Kilobytes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '{0} バイト' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Bytes {
            get {
                return ResourceManager.GetString("Bytes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   'ワークフォルダが存在しないか正常にセットアップされていません。
        ///'nordenia'(エシュプール)をインストールして、起動して下さい。' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string WorkDirectoryNoExist {
            get {
                return ResourceManager.GetString("WorkDirectoryNoExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   'Bookshelf.xmlは存在しないか、正常にセットアップされていません。BOOKの情報を読み込むことができません。
        ///espurを起動して、管理タブから書籍の情報を取得して下さい。' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string BookshelfFileNoExist {
            get {
                return ResourceManager.GetString("BookshelfFileNoExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   'bookshelfフォルダが存在しません。管理タブから作成を行ってください' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string BookshelfFolder {
            get {
                return ResourceManager.GetString("BookshelfFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '書籍の横幅は最低{0}にして下さい' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LimitException {
            get {
                return ResourceManager.GetString("LimitException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   'カバー画像が存在しません。この本を読み込みますか？' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LoadNoCoverImage {
            get {
                return ResourceManager.GetString("LoadNoCoverImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   'カバー画像が存在しません。この本は色なしで作成を行います。' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string XMLNoCoverImage {
            get {
                return ResourceManager.GetString("XMLNoCoverImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '該当のファイルは既に読込が終わっています' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AlreadyExistFile {
            get {
                return ResourceManager.GetString("AlreadyExistFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '著者名に未入力は許されません' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ISAuthor {
            get {
                return ResourceManager.GetString("ISAuthor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   'タイトルに未入力は許されません' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ISTitle {
            get {
                return ResourceManager.GetString("ISTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '該当のファイル{0}は、正しいZIPファイルではありません' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string NotCorrectZip {
            get {
                return ResourceManager.GetString("NotCorrectZip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '該当のEPUBファイル{0}は、開けません。コンテンツが破損している可能性があります' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string NotEPUBOpen {
            get {
                return ResourceManager.GetString("NotEPUBOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '{0}のカバー画像の作成に失敗しました。元のファイルが壊れている可能性があります。' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string NotCreateImage {
            get {
                return ResourceManager.GetString("NotCreateImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   'エラー' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '作成' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '再作成' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ReCreate {
            get {
                return ResourceManager.GetString("ReCreate", resourceCulture);
            }
        }
        
        internal static string StartAppDirecrory {
            get {
                return ResourceManager.GetString("StartAppDirecrory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   'アップデートがあります！' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string UpdateExist {
            get {
                return ResourceManager.GetString("UpdateExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '保存先のフォルダが存在しません' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SaveDirNotExist {
            get {
                return ResourceManager.GetString("SaveDirNotExist", resourceCulture);
            }
        }

        /// <summary>
        ///   '履歴データがありません' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string HistoryNoExist {
            get {
                return ResourceManager.GetString("HistoryNoExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '左揃え' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LeftArrangement {
            get {
                return ResourceManager.GetString("LeftArrangement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '右揃え' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string RightArrangement {
            get {
                return ResourceManager.GetString("RightArrangement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '靜かなる志に殉る' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SampleBookTitle {
            get {
                return ResourceManager.GetString("SampleBookTitle", resourceCulture);
            }
        }
        
        internal static string SampleBookAuthor {
            get {
                return ResourceManager.GetString("SampleBookAuthor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '書籍「靜かなる志に殉る」を購入しますか？' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PurchaseIs {
            get {
                return ResourceManager.GetString("PurchaseIs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '購入' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Purchase {
            get {
                return ResourceManager.GetString("Purchase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   'nordenia をインストールして下さい。' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EntryNordeniaX3 {
            get {
                return ResourceManager.GetString("EntryNordeniaX3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '利用方法を表示しますか？' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StepIs {
            get {
                return ResourceManager.GetString("StepIs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '利用方法' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string UseMethod {
            get {
                return ResourceManager.GetString("UseMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   'タイトル不明' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string UnknownTitle {
            get {
                return ResourceManager.GetString("UnknownTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '著者不明' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string UnKnownAuthor {
            get {
                return ResourceManager.GetString("UnKnownAuthor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '該当のファイル{0}は、既に本棚に登録されています' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ExistFileText {
            get {
                return ResourceManager.GetString("ExistFileText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '書籍ファイル{0}が見つかりません。移動または削除された可能性があります' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string NoFile {
            get {
                return ResourceManager.GetString("NoFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '書籍を開くビューアが見つかりません' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string NoApplications {
            get {
                return ResourceManager.GetString("NoApplications", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '「{0}」を本棚から削除しますか？' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DeleteText {
            get {
                return ResourceManager.GetString("DeleteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '削除の確認' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DeleteTitle {
            get {
                return ResourceManager.GetString("DeleteTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '本棚のデータファイルを作成できません' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string NotCreateDataFile {
            get {
                return ResourceManager.GetString("NotCreateDataFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '本棚のデータを読み込めません' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string NotReadData {
            get {
                return ResourceManager.GetString("NotReadData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '{0}の書籍情報を書き込めません' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string NotWriteData {
            get {
                return ResourceManager.GetString("NotWriteData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   '「{0}」を本棚から削除できません' に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string NotDelete {
            get {
                return ResourceManager.GetString("NotDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap img_lib_shlf {
            get {
                object obj = ResourceManager.GetObject("img_lib_shlf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap img_search {
            get {
                object obj = ResourceManager.GetObject("img_search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn_auth {
            get {
                object obj = ResourceManager.GetObject("btn_auth", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn_auth_h {
            get {
                object obj = ResourceManager.GetObject("btn_auth_h", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn_title {
            get {
                object obj = ResourceManager.GetObject("btn_title", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn_title_h {
            get {
                object obj = ResourceManager.GetObject("btn_title_h", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn_lib_r {
            get {
                object obj = ResourceManager.GetObject("btn_lib_r", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn_lib_r_h {
            get {
                object obj = ResourceManager.GetObject("btn_lib_r_h", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn_lib_l {
            get {
                object obj = ResourceManager.GetObject("btn_lib_l", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap btn_lib_l_h {
            get {
                object obj = ResourceManager.GetObject("btn_lib_l_h", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap img_lib_bg {
            get {
                object obj = ResourceManager.GetObject("img_lib_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap img_book_b {
            get {
                object obj = ResourceManager.GetObject("img_book_b", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
