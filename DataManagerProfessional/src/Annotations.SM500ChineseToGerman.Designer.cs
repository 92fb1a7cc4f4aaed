namespace DataManagerProfessional {
    internal partial class Annotations {
        
        internal static string SM500_Chinese_Audit_Online {
            get {
                return ResourceManager.GetString("SM500_Chinese_Audit_Online", resourceCulture);
            }
        }

        internal static string SM500_Chinese_Audit_Power_failure {
            get {
                return ResourceManager.GetString("SM500_Chinese_Audit_Power_failure", resourceCulture);
            }
        }

        internal static string SM500_Chinese_Audit_Power_recovery {
            get {
                return ResourceManager.GetString("SM500_Chinese_Audit_Power_recovery", resourceCulture);
            }
        }

        internal static string SM500_Chinese_Audit_Reset_Archiving {
            get {
                return ResourceManager.GetString("SM500_Chinese_Audit_Reset_Archiving", resourceCulture);
            }
        }

        internal static string SM500_Chinese_Audit_Security {
            get {
                return ResourceManager.GetString("SM500_Chinese_Audit_Security", resourceCulture);
            }
        }

        internal static string SM500_Chinese_Audit_Sys_Error {
            get {
                return ResourceManager.GetString("SM500_Chinese_Audit_Sys_Error", resourceCulture);
            }
        }

        internal static string SM500_Chinese_Audit_Time_Date_changed {
            get {
                return ResourceManager.GetString("SM500_Chinese_Audit_Time_Date_changed", resourceCulture);
            }
        }

        internal static string SM500_Chinese_Audit_Too_Many_Disc_Files {
            get {
                return ResourceManager.GetString("SM500_Chinese_Audit_Too_Many_Disc_Files", resourceCulture);
            }
        }

        internal static string SM500_Chinese_Audit_Wrap_Delete_Error {
            get {
                return ResourceManager.GetString("SM500_Chinese_Audit_Wrap_Delete_Error", resourceCulture);
            }
        }

        internal static string SM500_Chinese_Totalizer_Daylight_Saving {
            get {
                return ResourceManager.GetString("SM500_Chinese_Totalizer_Daylight_Saving", resourceCulture);
            }
        }

        internal static string SM500_Chinese_Totalizer_Edge_Triggered {
            get {
                return ResourceManager.GetString("SM500_Chinese_Totalizer_Edge_Triggered", resourceCulture);
            }
        }

        internal static string SM500_Chinese_Totalizer_First_Stage {
            get {
                return ResourceManager.GetString("SM500_Chinese_Totalizer_First_Stage", resourceCulture);
            }
        }

        internal static string SM500_Chinese_Totalizer_Power_recovery {
            get {
                return ResourceManager.GetString("SM500_Chinese_Totalizer_Power_recovery", resourceCulture);
            }
        }

        internal static string SM500_Chinese_Totalizer_Reset {
            get {
                return ResourceManager.GetString("SM500_Chinese_Totalizer_Reset", resourceCulture);
            }
        }

        internal static string SM500_Chinese_Totalizer_Started {
            get {
                return ResourceManager.GetString("SM500_Chinese_Totalizer_Started", resourceCulture);
            }
        }

        internal static string SM500_Chinese_Totalizer_Stopped {
            get {
                return ResourceManager.GetString("SM500_Chinese_Totalizer_Stopped", resourceCulture);
            }
        }

        internal static string SM500_Chinese_Totalizer_Timed {
            get {
                return ResourceManager.GetString("SM500_Chinese_Totalizer_Timed", resourceCulture);
            }
        }

        internal static string SM500_Chinese_Totalizer_Wrapped {
            get {
                return ResourceManager.GetString("SM500_Chinese_Totalizer_Wrapped", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Alarm_Active {
            get {
                return ResourceManager.GetString("SM500_Dutch_Alarm_Active", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Alarm_Daylight_saving {
            get {
                return ResourceManager.GetString("SM500_Dutch_Alarm_Daylight_saving", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Alarm_Delayed_high_process {
            get {
                return ResourceManager.GetString("SM500_Dutch_Alarm_Delayed_high_process", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Alarm_Delayed_low_process {
            get {
                return ResourceManager.GetString("SM500_Dutch_Alarm_Delayed_low_process", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Alarm_Fast_rate {
            get {
                return ResourceManager.GetString("SM500_Dutch_Alarm_Fast_rate", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Alarm_High_annunciate {
            get {
                return ResourceManager.GetString("SM500_Dutch_Alarm_High_annunciate", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Alarm_High_latch {
            get {
                return ResourceManager.GetString("SM500_Dutch_Alarm_High_latch", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Alarm_High_process {
            get {
                return ResourceManager.GetString("SM500_Dutch_Alarm_High_process", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Alarm_InActive {
            get {
                return ResourceManager.GetString("SM500_Dutch_Alarm_InActive", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Alarm_Logic_equation {
            get {
                return ResourceManager.GetString("SM500_Dutch_Alarm_Logic_equation", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Alarm_Low_annunciate {
            get {
                return ResourceManager.GetString("SM500_Dutch_Alarm_Low_annunciate", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Alarm_Low_latch {
            get {
                return ResourceManager.GetString("SM500_Dutch_Alarm_Low_latch", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Alarm_Low_process {
            get {
                return ResourceManager.GetString("SM500_Dutch_Alarm_Low_process", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Alarm_Operator_Message {
            get {
                return ResourceManager.GetString("SM500_Dutch_Alarm_Operator_Message", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Alarm_Realtime_Alarm {
            get {
                return ResourceManager.GetString("SM500_Dutch_Alarm_Realtime_Alarm", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Alarm_Slow_rate {
            get {
                return ResourceManager.GetString("SM500_Dutch_Alarm_Slow_rate", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Alarm_Start_Batch {
            get {
                return ResourceManager.GetString("SM500_Dutch_Alarm_Start_Batch", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Alarm_Stop_Batch {
            get {
                return ResourceManager.GetString("SM500_Dutch_Alarm_Stop_Batch", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_A_I_calib {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_A_I_calib", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Clock_Battery_Failure {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Clock_Battery_Failure", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Config_changed {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Config_changed", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Config_Entry {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Config_Entry", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Config_Exit {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Config_Exit", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Daylight_Saving {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Daylight_Saving", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Disk_Full {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Disk_Full", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Exception {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Exception", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_File_created {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_File_created", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_File_deleted {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_File_deleted", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Media_inserted {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Media_inserted", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Media_read_error {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Media_read_error", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Media_removed {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Media_removed", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Media_write_error {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Media_write_error", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Offline {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Offline", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Online {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Online", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Power_failure {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Power_failure", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Power_recovery {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Power_recovery", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Reset_Archiving {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Reset_Archiving", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Security {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Security", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Sys_Error {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Sys_Error", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Time_Date_changed {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Time_Date_changed", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Too_Many_Disc_Files {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Too_Many_Disc_Files", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Audit_Wrap_Delete_Error {
            get {
                return ResourceManager.GetString("SM500_Dutch_Audit_Wrap_Delete_Error", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Totalizer_Daylight_Saving {
            get {
                return ResourceManager.GetString("SM500_Dutch_Totalizer_Daylight_Saving", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Totalizer_Edge_Triggered {
            get {
                return ResourceManager.GetString("SM500_Dutch_Totalizer_Edge_Triggered", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Totalizer_First_Stage {
            get {
                return ResourceManager.GetString("SM500_Dutch_Totalizer_First_Stage", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Totalizer_Power_recovery {
            get {
                return ResourceManager.GetString("SM500_Dutch_Totalizer_Power_recovery", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Totalizer_Reset {
            get {
                return ResourceManager.GetString("SM500_Dutch_Totalizer_Reset", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Totalizer_Started {
            get {
                return ResourceManager.GetString("SM500_Dutch_Totalizer_Started", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Totalizer_Stopped {
            get {
                return ResourceManager.GetString("SM500_Dutch_Totalizer_Stopped", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Totalizer_Timed {
            get {
                return ResourceManager.GetString("SM500_Dutch_Totalizer_Timed", resourceCulture);
            }
        }

        internal static string SM500_Dutch_Totalizer_Wrapped {
            get {
                return ResourceManager.GetString("SM500_Dutch_Totalizer_Wrapped", resourceCulture);
            }
        }

        internal static string SM500_English_Alarm_Active {
            get {
                return ResourceManager.GetString("SM500_English_Alarm_Active", resourceCulture);
            }
        }

        internal static string SM500_English_Alarm_Daylight_saving {
            get {
                return ResourceManager.GetString("SM500_English_Alarm_Daylight_saving", resourceCulture);
            }
        }

        internal static string SM500_English_Alarm_Delayed_high_process {
            get {
                return ResourceManager.GetString("SM500_English_Alarm_Delayed_high_process", resourceCulture);
            }
        }

        internal static string SM500_English_Alarm_Delayed_low_process {
            get {
                return ResourceManager.GetString("SM500_English_Alarm_Delayed_low_process", resourceCulture);
            }
        }

        internal static string SM500_English_Alarm_Fast_rate {
            get {
                return ResourceManager.GetString("SM500_English_Alarm_Fast_rate", resourceCulture);
            }
        }

        internal static string SM500_English_Alarm_High_annunciate {
            get {
                return ResourceManager.GetString("SM500_English_Alarm_High_annunciate", resourceCulture);
            }
        }

        internal static string SM500_English_Alarm_High_latch {
            get {
                return ResourceManager.GetString("SM500_English_Alarm_High_latch", resourceCulture);
            }
        }

        internal static string SM500_English_Alarm_High_process {
            get {
                return ResourceManager.GetString("SM500_English_Alarm_High_process", resourceCulture);
            }
        }

        internal static string SM500_English_Alarm_InActive {
            get {
                return ResourceManager.GetString("SM500_English_Alarm_InActive", resourceCulture);
            }
        }

        internal static string SM500_English_Alarm_Logic_equation {
            get {
                return ResourceManager.GetString("SM500_English_Alarm_Logic_equation", resourceCulture);
            }
        }

        internal static string SM500_English_Alarm_Low_annunciate {
            get {
                return ResourceManager.GetString("SM500_English_Alarm_Low_annunciate", resourceCulture);
            }
        }

        internal static string SM500_English_Alarm_Low_latch {
            get {
                return ResourceManager.GetString("SM500_English_Alarm_Low_latch", resourceCulture);
            }
        }

        internal static string SM500_English_Alarm_Low_process {
            get {
                return ResourceManager.GetString("SM500_English_Alarm_Low_process", resourceCulture);
            }
        }

        internal static string SM500_English_Alarm_Operator_Message {
            get {
                return ResourceManager.GetString("SM500_English_Alarm_Operator_Message", resourceCulture);
            }
        }

        internal static string SM500_English_Alarm_Realtime_Alarm {
            get {
                return ResourceManager.GetString("SM500_English_Alarm_Realtime_Alarm", resourceCulture);
            }
        }

        internal static string SM500_English_Alarm_Slow_rate {
            get {
                return ResourceManager.GetString("SM500_English_Alarm_Slow_rate", resourceCulture);
            }
        }

        internal static string SM500_English_Alarm_Start_Batch {
            get {
                return ResourceManager.GetString("SM500_English_Alarm_Start_Batch", resourceCulture);
            }
        }

        internal static string SM500_English_Alarm_Stop_Batch {
            get {
                return ResourceManager.GetString("SM500_English_Alarm_Stop_Batch", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_A_I_calib {
            get {
                return ResourceManager.GetString("SM500_English_Audit_A_I_calib", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Clock_Battery_Failure {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Clock_Battery_Failure", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Config_changed {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Config_changed", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Config_Entry {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Config_Entry", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Config_Exit {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Config_Exit", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Daylight_Saving {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Daylight_Saving", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Disk_Full {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Disk_Full", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Exception {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Exception", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_File_created {
            get {
                return ResourceManager.GetString("SM500_English_Audit_File_created", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_File_deleted {
            get {
                return ResourceManager.GetString("SM500_English_Audit_File_deleted", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Media_inserted {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Media_inserted", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Media_read_error {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Media_read_error", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Media_removed {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Media_removed", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Media_write_error {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Media_write_error", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Offline {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Offline", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Online {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Online", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Power_failure {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Power_failure", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Power_recovery {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Power_recovery", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Reset_Archiving {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Reset_Archiving", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Security {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Security", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Sys_Error {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Sys_Error", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Time_Date_changed {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Time_Date_changed", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Too_Many_Disc_Files {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Too_Many_Disc_Files", resourceCulture);
            }
        }

        internal static string SM500_English_Audit_Wrap_Delete_Error {
            get {
                return ResourceManager.GetString("SM500_English_Audit_Wrap_Delete_Error", resourceCulture);
            }
        }

        internal static string SM500_English_Totalizer_Daylight_Saving {
            get {
                return ResourceManager.GetString("SM500_English_Totalizer_Daylight_Saving", resourceCulture);
            }
        }

        internal static string SM500_English_Totalizer_Edge_Triggered {
            get {
                return ResourceManager.GetString("SM500_English_Totalizer_Edge_Triggered", resourceCulture);
            }
        }

        internal static string SM500_English_Totalizer_First_Stage {
            get {
                return ResourceManager.GetString("SM500_English_Totalizer_First_Stage", resourceCulture);
            }
        }

        internal static string SM500_English_Totalizer_Power_recovery {
            get {
                return ResourceManager.GetString("SM500_English_Totalizer_Power_recovery", resourceCulture);
            }
        }

        internal static string SM500_English_Totalizer_Reset {
            get {
                return ResourceManager.GetString("SM500_English_Totalizer_Reset", resourceCulture);
            }
        }

        internal static string SM500_English_Totalizer_Started {
            get {
                return ResourceManager.GetString("SM500_English_Totalizer_Started", resourceCulture);
            }
        }

        internal static string SM500_English_Totalizer_Stopped {
            get {
                return ResourceManager.GetString("SM500_English_Totalizer_Stopped", resourceCulture);
            }
        }

        internal static string SM500_English_Totalizer_Timed {
            get {
                return ResourceManager.GetString("SM500_English_Totalizer_Timed", resourceCulture);
            }
        }

        internal static string SM500_English_Totalizer_Wrapped {
            get {
                return ResourceManager.GetString("SM500_English_Totalizer_Wrapped", resourceCulture);
            }
        }

        internal static string SM500_French_Alarm_Active {
            get {
                return ResourceManager.GetString("SM500_French_Alarm_Active", resourceCulture);
            }
        }

        internal static string SM500_French_Alarm_Daylight_saving {
            get {
                return ResourceManager.GetString("SM500_French_Alarm_Daylight_saving", resourceCulture);
            }
        }

        internal static string SM500_French_Alarm_Delayed_high_process {
            get {
                return ResourceManager.GetString("SM500_French_Alarm_Delayed_high_process", resourceCulture);
            }
        }

        internal static string SM500_French_Alarm_Delayed_low_process {
            get {
                return ResourceManager.GetString("SM500_French_Alarm_Delayed_low_process", resourceCulture);
            }
        }

        internal static string SM500_French_Alarm_Fast_rate {
            get {
                return ResourceManager.GetString("SM500_French_Alarm_Fast_rate", resourceCulture);
            }
        }

        internal static string SM500_French_Alarm_High_annunciate {
            get {
                return ResourceManager.GetString("SM500_French_Alarm_High_annunciate", resourceCulture);
            }
        }

        internal static string SM500_French_Alarm_High_latch {
            get {
                return ResourceManager.GetString("SM500_French_Alarm_High_latch", resourceCulture);
            }
        }

        internal static string SM500_French_Alarm_High_process {
            get {
                return ResourceManager.GetString("SM500_French_Alarm_High_process", resourceCulture);
            }
        }

        internal static string SM500_French_Alarm_InActive {
            get {
                return ResourceManager.GetString("SM500_French_Alarm_InActive", resourceCulture);
            }
        }

        internal static string SM500_French_Alarm_Logic_equation {
            get {
                return ResourceManager.GetString("SM500_French_Alarm_Logic_equation", resourceCulture);
            }
        }

        internal static string SM500_French_Alarm_Low_annunciate {
            get {
                return ResourceManager.GetString("SM500_French_Alarm_Low_annunciate", resourceCulture);
            }
        }

        internal static string SM500_French_Alarm_Low_latch {
            get {
                return ResourceManager.GetString("SM500_French_Alarm_Low_latch", resourceCulture);
            }
        }

        internal static string SM500_French_Alarm_Low_process {
            get {
                return ResourceManager.GetString("SM500_French_Alarm_Low_process", resourceCulture);
            }
        }

        internal static string SM500_French_Alarm_Operator_Message {
            get {
                return ResourceManager.GetString("SM500_French_Alarm_Operator_Message", resourceCulture);
            }
        }

        internal static string SM500_French_Alarm_Realtime_Alarm {
            get {
                return ResourceManager.GetString("SM500_French_Alarm_Realtime_Alarm", resourceCulture);
            }
        }

        internal static string SM500_French_Alarm_Slow_rate {
            get {
                return ResourceManager.GetString("SM500_French_Alarm_Slow_rate", resourceCulture);
            }
        }

        internal static string SM500_French_Alarm_Start_Batch {
            get {
                return ResourceManager.GetString("SM500_French_Alarm_Start_Batch", resourceCulture);
            }
        }

        internal static string SM500_French_Alarm_Stop_Batch {
            get {
                return ResourceManager.GetString("SM500_French_Alarm_Stop_Batch", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_A_I_calib {
            get {
                return ResourceManager.GetString("SM500_French_Audit_A_I_calib", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Clock_Battery_Failure {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Clock_Battery_Failure", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Config_changed {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Config_changed", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Config_Entry {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Config_Entry", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Config_Exit {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Config_Exit", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Daylight_Saving {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Daylight_Saving", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Disk_Full {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Disk_Full", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Exception {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Exception", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_File_created {
            get {
                return ResourceManager.GetString("SM500_French_Audit_File_created", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_File_deleted {
            get {
                return ResourceManager.GetString("SM500_French_Audit_File_deleted", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Media_inserted {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Media_inserted", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Media_read_error {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Media_read_error", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Media_removed {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Media_removed", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Media_write_error {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Media_write_error", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Offline {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Offline", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Online {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Online", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Power_failure {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Power_failure", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Power_recovery {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Power_recovery", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Reset_Archiving {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Reset_Archiving", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Security {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Security", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Sys_Error {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Sys_Error", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Time_Date_changed {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Time_Date_changed", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Too_Many_Disc_Files {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Too_Many_Disc_Files", resourceCulture);
            }
        }

        internal static string SM500_French_Audit_Wrap_Delete_Error {
            get {
                return ResourceManager.GetString("SM500_French_Audit_Wrap_Delete_Error", resourceCulture);
            }
        }

        internal static string SM500_French_Totalizer_Daylight_Saving {
            get {
                return ResourceManager.GetString("SM500_French_Totalizer_Daylight_Saving", resourceCulture);
            }
        }

        internal static string SM500_French_Totalizer_Edge_Triggered {
            get {
                return ResourceManager.GetString("SM500_French_Totalizer_Edge_Triggered", resourceCulture);
            }
        }

        internal static string SM500_French_Totalizer_First_Stage {
            get {
                return ResourceManager.GetString("SM500_French_Totalizer_First_Stage", resourceCulture);
            }
        }

        internal static string SM500_French_Totalizer_Power_recovery {
            get {
                return ResourceManager.GetString("SM500_French_Totalizer_Power_recovery", resourceCulture);
            }
        }

        internal static string SM500_French_Totalizer_Reset {
            get {
                return ResourceManager.GetString("SM500_French_Totalizer_Reset", resourceCulture);
            }
        }

        internal static string SM500_French_Totalizer_Started {
            get {
                return ResourceManager.GetString("SM500_French_Totalizer_Started", resourceCulture);
            }
        }

        internal static string SM500_French_Totalizer_Stopped {
            get {
                return ResourceManager.GetString("SM500_French_Totalizer_Stopped", resourceCulture);
            }
        }

        internal static string SM500_French_Totalizer_Timed {
            get {
                return ResourceManager.GetString("SM500_French_Totalizer_Timed", resourceCulture);
            }
        }

        internal static string SM500_French_Totalizer_Wrapped {
            get {
                return ResourceManager.GetString("SM500_French_Totalizer_Wrapped", resourceCulture);
            }
        }

        internal static string SM500_German_Alarm_Active {
            get {
                return ResourceManager.GetString("SM500_German_Alarm_Active", resourceCulture);
            }
        }

        internal static string SM500_German_Alarm_Daylight_saving {
            get {
                return ResourceManager.GetString("SM500_German_Alarm_Daylight_saving", resourceCulture);
            }
        }

        internal static string SM500_German_Alarm_Delayed_high_process {
            get {
                return ResourceManager.GetString("SM500_German_Alarm_Delayed_high_process", resourceCulture);
            }
        }

        internal static string SM500_German_Alarm_Delayed_low_process {
            get {
                return ResourceManager.GetString("SM500_German_Alarm_Delayed_low_process", resourceCulture);
            }
        }

        internal static string SM500_German_Alarm_Fast_rate {
            get {
                return ResourceManager.GetString("SM500_German_Alarm_Fast_rate", resourceCulture);
            }
        }

        internal static string SM500_German_Alarm_High_annunciate {
            get {
                return ResourceManager.GetString("SM500_German_Alarm_High_annunciate", resourceCulture);
            }
        }
    }
}
