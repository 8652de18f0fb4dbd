/*
 * Maps each UI text key to an English or Turkish string, choosing the table from the language held
 * by the instance. getString switches on the Lang property: TR reads the Turkish table, and every
 * other value, EN and Null included, falls back to English. Both tables hold the same 23 keys as
 * the enum, so any Data value resolves in either language. A key added to the enum but left out of
 * a table makes the dictionary indexer throw KeyNotFoundException for that language.
 */
using System.Collections.Generic;

namespace norbeZo
{
    class Language
    {
        /// <summary>
        /// Keys for every translatable string; each member needs an entry in both dictionaries
        /// below.
        /// </summary>
        public enum Data
        {
            TITLE,
            FolderPath,
            SelectFolder,
            desktopShortcut,
            startWithWindows,
            Next,
            downloadStatus,
            installStatus,
            userAgreement,
            privacyAgreement,
            /// <summary>
            /// The two agreement "Body" keys hold web addresses of per-language text files rather
            /// than display text, so callers must fetch the content themselves.
            /// </summary>
            userAgreementBody,
            privacyAgreementBody,
            acceptAndSetup,
            installSuccess,
            setupError,
            connError,
            repair,
            repairDesc,
            uninstall,
            uninstallDesc,
            uninstallStatus,
            uninstallSuccess,
            uninstallError,
        }

        /// <summary>
        /// The tables are static and readonly, so all instances share them, and entry order in the
        /// initializer does not matter because lookup is by key.
        /// </summary>
        private static readonly Dictionary<Data, string> english = new Dictionary<Data, string>
        {
            {Data.TITLE,"fenvilio.net Installer" },
            {Data.FolderPath, "Folder Path: "},
            {Data.SelectFolder, "Select Folder" },
            {Data.desktopShortcut, "Create desktop shortcut"},
            {Data.startWithWindows, "Start with windows"},
            {Data.Next, "Next" },
            {Data.installStatus, "Install Status" },
            {Data.downloadStatus, "Download Status" },
            {Data.userAgreement, "User Agreement" },
            {Data.privacyAgreement,"Privacy Policy" },
            {Data.userAgreementBody, "http://fenvilio.example/useragreement_en.txt" },
            {Data.privacyAgreementBody, "http://fenvilio.example/privacypolicy_en.txt" },
            {Data.acceptAndSetup, "Accept and Install" },
            {Data.installSuccess, "Installation completed successfully." },
            {Data.setupError, "An error occurred during installation." },
            {Data.connError, "There was an error connecting to fenvilio.net servers." },
            {Data.repair, "Repair" },
            {Data.repairDesc, "Reinstall the program." },
            {Data.uninstall, "Uninstaller" },
            {Data.uninstallDesc, "Uninstall the program completely." },
            {Data.uninstallStatus, "Uninstall Status" },
            {Data.uninstallSuccess, "Uninstall Successful." },
            {Data.uninstallError, "An error occurred during uninstallation." },
        };

        private static readonly Dictionary<Data, string> turkish = new Dictionary<Data, string>
        {
            {Data.TITLE, "fenvilio.net Yükleyici" },
            {Data.FolderPath,"Klasör Yolu: " },
            {Data.SelectFolder, "Klasör Seç" },
            {Data.desktopShortcut, "Masaüstü Kısayolu Oluştur" },
            {Data.startWithWindows,  "Windows ile başlat" },
            {Data.Next, "İleri" },
            {Data.downloadStatus, "İndirme Durumu" },
            {Data.installStatus, "Yükleme Durumu" },
            {Data.userAgreement, "Kullanıcı Sözleşmesi" },
            {Data.privacyAgreement,"Gizlilik Sözleşmesi" },
            {Data.userAgreementBody, "http://fenvilio.example/useragreement_tr.txt" },
            {Data.privacyAgreementBody, "http://fenvilio.example/privacypolicy_tr.txt" },
            {Data.acceptAndSetup, "Kabul Et ve Kur"},
            {Data.installSuccess, "Kurulum başarıyla tamamlandı." },
            {Data.setupError, "Yükleme sırasında bir hata oluştu." },
            {Data.connError, "fenvilio.net sunucularına bağlanırken bir hata oluştu." },
            {Data.repair, "Tamir Et" },
            {Data.repairDesc, "Programı baştan kur." },
            {Data.uninstall, "Kaldır" },
            {Data.uninstallDesc, "Programı tamamen kaldır." },
            {Data.uninstallStatus, "Kaldırılma Durumu" },
            {Data.uninstallSuccess, "Uygulama başarıyla kaldırıldı." },
            {Data.uninstallError, "Kaldırma sırasında bir hata oluştu." },
        };

        /// <summary>
        /// getString reads this property on every call, so assigning a new value switches all later
        /// lookups without building a new instance.
        /// </summary>
        public Lang language { get; set; }

        public Language(Lang lan)
        {
            language = lan;
        }

        public string getString(Data d)
        {
            // For example, Lang.TR with Data.Next returns "İleri", while Lang.Null with the same
            // key reaches the default branch and returns "Next".
            switch(this.language)
            {
                case Lang.TR:
                    return turkish[d];

                default:
                    return english[d];
            }
        }


    }
}
