namespace ADCleaner.Properties {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Resources;
    using System.Runtime.CompilerServices;
    
    
    [DebuggerNonUserCode(), GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources {
        
        private static ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Resources() {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("ADCleaner.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return resourceCulture;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap accountExpired {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(86788), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ADCleanerDescriptoin {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(StringProtection.StringDecoder.Decode(86820), resourceCulture);
            }
        }
        
        internal static string ADCleanerTitle {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(StringProtection.StringDecoder.Decode(86864), resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap add {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(86896), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ALLclients {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(86906), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Allusers {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(86930), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Allusers1 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(86950), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap clients {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(86972), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap clients_preferences2 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(86990), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap COM {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87034), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap copyfile {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87044), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CopyRight {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString(StringProtection.StringDecoder.Decode(87064), resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap delete {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87086), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DeleteComputers {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87102), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap deletep {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87136), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap deletePolicy {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87154), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap disable1 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87182), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap disableCom {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87202), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DisableComputer {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87226), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap disabledAndMove {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87260), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap disabledusers {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87294), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DisableMove {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87324), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap document_zoom_in {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87350), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Domain {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87386), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap edit {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87402), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap enable {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87414), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap EnableComputers {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87430), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap enableduser {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87464), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ExeSave {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87490), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap exit {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87508), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap folder_closed {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87520), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gear {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87550), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gear1 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87562), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap help2 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87576), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap inactivecom {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87590), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap information1 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87616), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap mail_server {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87644), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap mail_write {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87670), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap media_fast_forward {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87694), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap media_play_green {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87734), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap media_rewind {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87770), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MoveComputers {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87798), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap moveUsers {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87828), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap navigate_close {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87850), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap navigate_open {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87882), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap navigate_right {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87912), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap NotLogged_delete {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87944), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Ok {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87980), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap refresh {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(87988), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RunAndSave {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(88006), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(88030), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ScanAllUsers {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(88042), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ScanSelecetedUsers {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(88070), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SeleComp {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(88110), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap selection_view {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(88130), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Server {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(88162), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap server_view {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(88178), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Server1 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(88204), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Server2 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(88222), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap users {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(88240), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap users3_preferences {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(88254), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap users4_delete {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(88294), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap view {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(88324), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap view_delete {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(88336), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap view1 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(StringProtection.StringDecoder.Decode(88362), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string AskConfigDefaultDomainControllerSettingsMessage {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("AskConfigDefaultDomainControllerSettingsMessage", resourceCulture);
            }
        }
        
        internal static string CreateNewMessage {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("CreateNewMessage", resourceCulture);
            }
        }
        
        internal static string Information {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        internal static string EmptyScopeMessage {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("EmptyScopeMessage", resourceCulture);
            }
        }
        
        internal static string ScanSelectedUsersMessage {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ScanSelectedUsersMessage", resourceCulture);
            }
        }
        
        internal static string ScanSelectedComputersMessage {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ScanSelectedComputersMessage", resourceCulture);
            }
        }
        
        internal static string UserScanner_Tab1_SubItem {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("UserScanner_Tab1_SubItem", resourceCulture);
            }
        }
        
        internal static string UserScanner_Tab2_SubItem {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("UserScanner_Tab2_SubItem", resourceCulture);
            }
        }
        
        internal static string ComputerScanner_Tab1_SubItem {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ComputerScanner_Tab1_SubItem", resourceCulture);
            }
        }
        
        internal static string ComputerScanner_Tab2_SubItem {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ComputerScanner_Tab2_SubItem", resourceCulture);
            }
        }
        
        internal static string URL_Feedback {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("URL_Feedback", resourceCulture);
            }
        }
        
        internal static string PurchaseUrl {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("PurchaseUrl", resourceCulture);
            }
        }
        
        internal static string ProductHomeUrl {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ProductHomeUrl", resourceCulture);
            }
        }
        
        internal static string ManualNotFound {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ManualNotFound", resourceCulture);
            }
        }
        
        internal static string ManualNotFoundTitle {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ManualNotFoundTitle", resourceCulture);
            }
        }
        
        internal static string LicenseType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("LicenseType", resourceCulture);
            }
        }
        
        internal static string DomainName {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("DomainName", resourceCulture);
            }
        }
        
        internal static string ComputerName {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ComputerName", resourceCulture);
            }
        }
        
        internal static string NumberOfLicensesAvailable {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("NumberOfLicensesAvailable", resourceCulture);
            }
        }
        
        internal static string FromDate {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("FromDate", resourceCulture);
            }
        }
        
        internal static string ToDate {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ToDate", resourceCulture);
            }
        }
        
        internal static string MSG_DELETE_CONFIRMATION {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("MSG_DELETE_CONFIRMATION", resourceCulture);
            }
        }
        
        internal static string MSG_DELETE_MEMBER {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("MSG_DELETE_MEMBER", resourceCulture);
            }
        }
        
        internal static string MSG_DELETE_CONFIRMATION1 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("MSG_DELETE_CONFIRMATION1", resourceCulture);
            }
        }
        
        internal static string MSG_DELETE_LARGE_CONFIRMATION {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("MSG_DELETE_LARGE_CONFIRMATION", resourceCulture);
            }
        }
        
        internal static string MSG_DELETE_LARGE_MEMBER {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("MSG_DELETE_LARGE_MEMBER", resourceCulture);
            }
        }
        
        internal static string MSG_DELETE_OPTIONS {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("MSG_DELETE_OPTIONS", resourceCulture);
            }
        }
        
        internal static string changeTaskTime {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("changeTaskTime", resourceCulture);
            }
        }
        
        internal static string noTimeChanged {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("noTimeChanged", resourceCulture);
            }
        }
        
        internal static string SchedulerConfig {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("SchedulerConfig", resourceCulture);
            }
        }
        
        internal static string wrongUserPwd {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("wrongUserPwd", resourceCulture);
            }
        }
        
        internal static string TitleDeleteEdit {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("TitleDeleteEdit", resourceCulture);
            }
        }
        
        internal static string ScheduleTask {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ScheduleTask", resourceCulture);
            }
        }
        
        internal static string ScheduleConfigure {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ScheduleConfigure", resourceCulture);
            }
        }
        
        internal static string toggleToolTip {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("toggleToolTip", resourceCulture);
            }
        }
        
        internal static string deleteToolTip {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("deleteToolTip", resourceCulture);
            }
        }
        
        internal static string editToolTip {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("editToolTip", resourceCulture);
            }
        }
        
        internal static string summaryToolTips {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("summaryToolTips", resourceCulture);
            }
        }
        
        internal static string runNowToolTip {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("runNowToolTip", resourceCulture);
            }
        }
        
        internal static string summary {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("summary", resourceCulture);
            }
        }
        
        internal static string kRun {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("kRun", resourceCulture);
            }
        }
        
        internal static string kNCIDHeader {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("kNCIDHeader", resourceCulture);
            }
        }
        
        internal static string kNCDescriptionHeader {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("kNCDescriptionHeader", resourceCulture);
            }
        }
        
        internal static string kNCScopeHeader {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("kNCScopeHeader", resourceCulture);
            }
        }
        
        internal static string kNCDeleteDisableUsersHeader {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("kNCDeleteDisableUsersHeader", resourceCulture);
            }
        }
        
        internal static string kNCDeleteDisableUsersAfterDaysHeader {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("kNCDeleteDisableUsersAfterDaysHeader", resourceCulture);
            }
        }
        
        internal static string kNCSendNotificationsHeader {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("kNCSendNotificationsHeader", resourceCulture);
            }
        }
        
        internal static string kNCSendNotificationAfterDaysHeader {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("kNCSendNotificationAfterDaysHeader", resourceCulture);
            }
        }
        
        internal static string kNCSpecifiedMailIdsHeader {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("kNCSpecifiedMailIdsHeader", resourceCulture);
            }
        }
        
        internal static string kNCDeleteRoamingProfilesHeader {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("kNCDeleteRoamingProfilesHeader", resourceCulture);
            }
        }
        
        internal static string kNCDeleteRemoteHomeFoldersHeader {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("kNCDeleteRemoteHomeFoldersHeader", resourceCulture);
            }
        }
        
        internal static string kNCDeleteTerminalRoamingProfilesHeader {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("kNCDeleteTerminalRoamingProfilesHeader", resourceCulture);
            }
        }
        
        internal static string kNCDeleteTerminalHomeFoldersHeader {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("kNCDeleteTerminalHomeFoldersHeader", resourceCulture);
            }
        }
        
        internal static string kNCLastRunTimeHeader {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("kNCLastRunTimeHeader", resourceCulture);
            }
        }
        
        internal static string kNCNextRunTimeHeader {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("kNCNextRunTimeHeader", resourceCulture);
            }
        }
        
        internal static string yesValue {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("yesValue", resourceCulture);
            }
        }
        
        internal static string noValue {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("noValue", resourceCulture);
            }
        }
        
        internal static string deletePolicyDisabled {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("deletePolicyDisabled", resourceCulture);
            }
        }
        
        internal static string deletePolicyTitle {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("deletePolicyTitle", resourceCulture);
            }
        }
        
        internal static string deletePolicyConfirmationMessage {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("deletePolicyConfirmationMessage", resourceCulture);
            }
        }
        
        internal static string deletePolicyQuery {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("deletePolicyQuery", resourceCulture);
            }
        }
        
        internal static string deletePolicyConfimationTitle {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("deletePolicyConfimationTitle", resourceCulture);
            }
        }
        
        internal static string ConfigureMail {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("ConfigureMail", resourceCulture);
            }
        }
        
        internal static string mailConfig {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("mailConfig", resourceCulture);
            }
        }
        
        internal static string deletePolicyEmptyDescription {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("deletePolicyEmptyDescription", resourceCulture);
            }
        }
    }
}
