namespace DataManagerProfessional {
    internal partial class Annotations {

        internal static string SM500_German_Alarm_High_latch {
            get {
                return ResourceManager.GetString("SM500_German_Alarm_High_latch", resourceCulture);
            }
        }
        
        internal static string SM500_German_Alarm_High_process {
            get {
                return ResourceManager.GetString("SM500_German_Alarm_High_process", resourceCulture);
            }
        }
        
        internal static string SM500_German_Alarm_InActive {
            get {
                return ResourceManager.GetString("SM500_German_Alarm_InActive", resourceCulture);
            }
        }
        
        internal static string SM500_German_Alarm_Logic_equation {
            get {
                return ResourceManager.GetString("SM500_German_Alarm_Logic_equation", resourceCulture);
            }
        }
        
        internal static string SM500_German_Alarm_Low_annunciate {
            get {
                return ResourceManager.GetString("SM500_German_Alarm_Low_annunciate", resourceCulture);
            }
        }
        
        internal static string SM500_German_Alarm_Low_latch {
            get {
                return ResourceManager.GetString("SM500_German_Alarm_Low_latch", resourceCulture);
            }
        }
        
        internal static string SM500_German_Alarm_Low_process {
            get {
                return ResourceManager.GetString("SM500_German_Alarm_Low_process", resourceCulture);
            }
        }
        
        internal static string SM500_German_Alarm_Operator_Message {
            get {
                return ResourceManager.GetString("SM500_German_Alarm_Operator_Message", resourceCulture);
            }
        }
        
        internal static string SM500_German_Alarm_Realtime_Alarm {
            get {
                return ResourceManager.GetString("SM500_German_Alarm_Realtime_Alarm", resourceCulture);
            }
        }
        
        internal static string SM500_German_Alarm_Slow_rate {
            get {
                return ResourceManager.GetString("SM500_German_Alarm_Slow_rate", resourceCulture);
            }
        }

        internal static string SM500_German_Alarm_Start_Batch {
            get {
                return ResourceManager.GetString("SM500_German_Alarm_Start_Batch", resourceCulture);
            }
        }

        internal static string SM500_German_Alarm_Stop_Batch {
            get {
                return ResourceManager.GetString("SM500_German_Alarm_Stop_Batch", resourceCulture);
            }
        }

        internal static string SM500_German_Audit_A_I_calib {
            get {
                return ResourceManager.GetString("SM500_German_Audit_A_I_calib", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_Clock_Battery_Failure {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Clock_Battery_Failure", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_Config {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Config", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_Config_changed {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Config_changed", resourceCulture);
            }
        }

        internal static string SM500_German_Audit_Config_Entry {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Config_Entry", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_Config_Exit {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Config_Exit", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_Daylight_Saving {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Daylight_Saving", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_Disk_Full {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Disk_Full", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_Exception {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Exception", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_File_created {
            get {
                return ResourceManager.GetString("SM500_German_Audit_File_created", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_File_deleted {
            get {
                return ResourceManager.GetString("SM500_German_Audit_File_deleted", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_Media_inserted {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Media_inserted", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_Media_read_error {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Media_read_error", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_Media_removed {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Media_removed", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_Media_write_error {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Media_write_error", resourceCulture);
            }
        }

        internal static string SM500_German_Audit_Offline {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Offline", resourceCulture);
            }
        }

        internal static string SM500_German_Audit_Online {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Online", resourceCulture);
            }
        }

        internal static string SM500_German_Audit_Power_failure {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Power_failure", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_Power_recovery {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Power_recovery", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_Reset_Archiving {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Reset_Archiving", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_Security {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Security", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_Sys_Error {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Sys_Error", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_Time_Date_changed {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Time_Date_changed", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_Too_Many_Disc_Files {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Too_Many_Disc_Files", resourceCulture);
            }
        }
        
        internal static string SM500_German_Audit_Wrap_Delete_Error {
            get {
                return ResourceManager.GetString("SM500_German_Audit_Wrap_Delete_Error", resourceCulture);
            }
        }
        
        internal static string SM500_German_Totalizer_Daylight_Saving {
            get {
                return ResourceManager.GetString("SM500_German_Totalizer_Daylight_Saving", resourceCulture);
            }
        }
        
        internal static string SM500_German_Totalizer_Edge_Triggered {
            get {
                return ResourceManager.GetString("SM500_German_Totalizer_Edge_Triggered", resourceCulture);
            }
        }
        
        internal static string SM500_German_Totalizer_First_Stage {
            get {
                return ResourceManager.GetString("SM500_German_Totalizer_First_Stage", resourceCulture);
            }
        }
        
        internal static string SM500_German_Totalizer_Power_recovery {
            get {
                return ResourceManager.GetString("SM500_German_Totalizer_Power_recovery", resourceCulture);
            }
        }
        
        internal static string SM500_German_Totalizer_Reset {
            get {
                return ResourceManager.GetString("SM500_German_Totalizer_Reset", resourceCulture);
            }
        }
        
        internal static string SM500_German_Totalizer_Started {
            get {
                return ResourceManager.GetString("SM500_German_Totalizer_Started", resourceCulture);
            }
        }
        
        internal static string SM500_German_Totalizer_Stopped {
            get {
                return ResourceManager.GetString("SM500_German_Totalizer_Stopped", resourceCulture);
            }
        }
        
        internal static string SM500_German_Totalizer_Timed {
            get {
                return ResourceManager.GetString("SM500_German_Totalizer_Timed", resourceCulture);
            }
        }
        
        internal static string SM500_German_Totalizer_Wrapped {
            get {
                return ResourceManager.GetString("SM500_German_Totalizer_Wrapped", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Alarm_Active {
            get {
                return ResourceManager.GetString("SM500_Italian_Alarm_Active", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Alarm_Daylight_saving {
            get {
                return ResourceManager.GetString("SM500_Italian_Alarm_Daylight_saving", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Alarm_Delayed_high_process {
            get {
                return ResourceManager.GetString("SM500_Italian_Alarm_Delayed_high_process", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Alarm_Delayed_low_process {
            get {
                return ResourceManager.GetString("SM500_Italian_Alarm_Delayed_low_process", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Alarm_Fast_rate {
            get {
                return ResourceManager.GetString("SM500_Italian_Alarm_Fast_rate", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Alarm_High_annunciate {
            get {
                return ResourceManager.GetString("SM500_Italian_Alarm_High_annunciate", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Alarm_High_latch {
            get {
                return ResourceManager.GetString("SM500_Italian_Alarm_High_latch", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Alarm_High_process {
            get {
                return ResourceManager.GetString("SM500_Italian_Alarm_High_process", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Alarm_InActive {
            get {
                return ResourceManager.GetString("SM500_Italian_Alarm_InActive", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Alarm_Logic_equation {
            get {
                return ResourceManager.GetString("SM500_Italian_Alarm_Logic_equation", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Alarm_Low_annunciate {
            get {
                return ResourceManager.GetString("SM500_Italian_Alarm_Low_annunciate", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Alarm_Low_latch {
            get {
                return ResourceManager.GetString("SM500_Italian_Alarm_Low_latch", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Alarm_Low_process {
            get {
                return ResourceManager.GetString("SM500_Italian_Alarm_Low_process", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Alarm_Operator_Message {
            get {
                return ResourceManager.GetString("SM500_Italian_Alarm_Operator_Message", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Alarm_Realtime_Alarm {
            get {
                return ResourceManager.GetString("SM500_Italian_Alarm_Realtime_Alarm", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Alarm_Slow_rate {
            get {
                return ResourceManager.GetString("SM500_Italian_Alarm_Slow_rate", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Alarm_Start_Batch {
            get {
                return ResourceManager.GetString("SM500_Italian_Alarm_Start_Batch", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Alarm_Stop_Batch {
            get {
                return ResourceManager.GetString("SM500_Italian_Alarm_Stop_Batch", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_A_I_calib {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_A_I_calib", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_Clock_Battery_Failure {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Clock_Battery_Failure", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_Config_changed {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Config_changed", resourceCulture);
            }
        }

        internal static string SM500_Italian_Audit_Config_Entry {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Config_Entry", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_Config_Exit {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Config_Exit", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_Daylight_Saving {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Daylight_Saving", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_Disk_Full {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Disk_Full", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_Exception {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Exception", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_File_created {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_File_created", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_File_deleted {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_File_deleted", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_Media_inserted {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Media_inserted", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_Media_read_error {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Media_read_error", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_Media_removed {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Media_removed", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_Media_write_error {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Media_write_error", resourceCulture);
            }
        }

        internal static string SM500_Italian_Audit_Offline {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Offline", resourceCulture);
            }
        }

        internal static string SM500_Italian_Audit_Online {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Online", resourceCulture);
            }
        }

        internal static string SM500_Italian_Audit_Power_failure {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Power_failure", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_Power_recovery {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Power_recovery", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_Reset_Archiving {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Reset_Archiving", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_Security {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Security", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_Sys_Error {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Sys_Error", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_Time_Date_changed {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Time_Date_changed", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_Too_Many_Disc_Files {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Too_Many_Disc_Files", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Audit_Wrap_Delete_Error {
            get {
                return ResourceManager.GetString("SM500_Italian_Audit_Wrap_Delete_Error", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Totalizer_Daylight_Saving {
            get {
                return ResourceManager.GetString("SM500_Italian_Totalizer_Daylight_Saving", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Totalizer_Edge_Triggered {
            get {
                return ResourceManager.GetString("SM500_Italian_Totalizer_Edge_Triggered", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Totalizer_First_Stage {
            get {
                return ResourceManager.GetString("SM500_Italian_Totalizer_First_Stage", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Totalizer_Power_recovery {
            get {
                return ResourceManager.GetString("SM500_Italian_Totalizer_Power_recovery", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Totalizer_Reset {
            get {
                return ResourceManager.GetString("SM500_Italian_Totalizer_Reset", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Totalizer_Started {
            get {
                return ResourceManager.GetString("SM500_Italian_Totalizer_Started", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Totalizer_Stopped {
            get {
                return ResourceManager.GetString("SM500_Italian_Totalizer_Stopped", resourceCulture);
            }
        }
        
        internal static string SM500_Italian_Totalizer_Timed {
            get {
                return ResourceManager.GetString("SM500_Italian_Totalizer_Timed", resourceCulture);
            }
        }

        internal static string SM500_Italian_Totalizer_Wrapped {
            get {
                return ResourceManager.GetString("SM500_Italian_Totalizer_Wrapped", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Alarm_Active {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Alarm_Active", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Alarm_Daylight_saving {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Alarm_Daylight_saving", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Alarm_Delayed_high_process {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Alarm_Delayed_high_process", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Alarm_Delayed_low_process {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Alarm_Delayed_low_process", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Alarm_Fast_rate {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Alarm_Fast_rate", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Alarm_High_annunciate {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Alarm_High_annunciate", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Alarm_High_latch {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Alarm_High_latch", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Alarm_High_process {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Alarm_High_process", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Alarm_InActive {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Alarm_InActive", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Alarm_Logic_equation {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Alarm_Logic_equation", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Alarm_Low_annunciate {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Alarm_Low_annunciate", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Alarm_Low_latch {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Alarm_Low_latch", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Alarm_Low_process {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Alarm_Low_process", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Alarm_Operator_Message {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Alarm_Operator_Message", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Alarm_Realtime_Alarm {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Alarm_Realtime_Alarm", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Alarm_Slow_rate {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Alarm_Slow_rate", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Alarm_Start_Batch {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Alarm_Start_Batch", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Alarm_Stop_Batch {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Alarm_Stop_Batch", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_A_I_calib {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_A_I_calib", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_A_I_calib2 {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_A_I_calib2", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Clock_Battery_Failure {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Clock_Battery_Failure", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Config_changed {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Config_changed", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Config_Entry {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Config_Entry", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Config_Exit {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Config_Exit", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Daylight_Saving {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Daylight_Saving", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Disk_Full {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Disk_Full", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Exception {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Exception", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_File_created {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_File_created", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_File_deleted {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_File_deleted", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Media_inserted {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Media_inserted", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Media_read_error {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Media_read_error", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Media_removed {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Media_removed", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Media_write_error {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Media_write_error", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Offline {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Offline", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Online {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Online", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Power_failure {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Power_failure", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Power_recovery {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Power_recovery", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Reset_Archiving {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Reset_Archiving", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Security {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Security", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Sys_Error {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Sys_Error", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Time_Date_changed {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Time_Date_changed", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Too_Many_Disc_Files {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Too_Many_Disc_Files", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Audit_Wrap_Delete_Error {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Audit_Wrap_Delete_Error", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Totalizer_Daylight_Saving {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Totalizer_Daylight_Saving", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Totalizer_Edge_Triggered {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Totalizer_Edge_Triggered", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Totalizer_First_Stage {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Totalizer_First_Stage", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Totalizer_Power_recovery {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Totalizer_Power_recovery", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Totalizer_Reset {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Totalizer_Reset", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Totalizer_Started {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Totalizer_Started", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Totalizer_Stopped {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Totalizer_Stopped", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Totalizer_Timed {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Totalizer_Timed", resourceCulture);
            }
        }

        internal static string SM500_Portuguese_Totalizer_Wrapped {
            get {
                return ResourceManager.GetString("SM500_Portuguese_Totalizer_Wrapped", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Alarm_Active {
            get {
                return ResourceManager.GetString("SM500_Spanish_Alarm_Active", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Alarm_Daylight_saving {
            get {
                return ResourceManager.GetString("SM500_Spanish_Alarm_Daylight_saving", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Alarm_Delayed_high_process {
            get {
                return ResourceManager.GetString("SM500_Spanish_Alarm_Delayed_high_process", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Alarm_Delayed_low_process {
            get {
                return ResourceManager.GetString("SM500_Spanish_Alarm_Delayed_low_process", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Alarm_Fast_rate {
            get {
                return ResourceManager.GetString("SM500_Spanish_Alarm_Fast_rate", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Alarm_High_annunciate {
            get {
                return ResourceManager.GetString("SM500_Spanish_Alarm_High_annunciate", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Alarm_High_latch {
            get {
                return ResourceManager.GetString("SM500_Spanish_Alarm_High_latch", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Alarm_High_process {
            get {
                return ResourceManager.GetString("SM500_Spanish_Alarm_High_process", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Alarm_InActive {
            get {
                return ResourceManager.GetString("SM500_Spanish_Alarm_InActive", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Alarm_Logic_equation {
            get {
                return ResourceManager.GetString("SM500_Spanish_Alarm_Logic_equation", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Alarm_Low_annunciate {
            get {
                return ResourceManager.GetString("SM500_Spanish_Alarm_Low_annunciate", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Alarm_Low_latch {
            get {
                return ResourceManager.GetString("SM500_Spanish_Alarm_Low_latch", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Alarm_Low_process {
            get {
                return ResourceManager.GetString("SM500_Spanish_Alarm_Low_process", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Alarm_Operator_Message {
            get {
                return ResourceManager.GetString("SM500_Spanish_Alarm_Operator_Message", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Alarm_Realtime_Alarm {
            get {
                return ResourceManager.GetString("SM500_Spanish_Alarm_Realtime_Alarm", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Alarm_Slow_rate {
            get {
                return ResourceManager.GetString("SM500_Spanish_Alarm_Slow_rate", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Alarm_Start_Batch {
            get {
                return ResourceManager.GetString("SM500_Spanish_Alarm_Start_Batch", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Alarm_Stop_Batch {
            get {
                return ResourceManager.GetString("SM500_Spanish_Alarm_Stop_Batch", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_A_I_calib {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_A_I_calib", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Clock_Battery_Failure {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Clock_Battery_Failure", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Config_changed {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Config_changed", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Config_Entry {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Config_Entry", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Config_Exit {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Config_Exit", resourceCulture);
            }
        }
    }
}
