namespace DataManagerProfessional {
    internal partial class Annotations {

        internal static string SM500_Spanish_Audit_Daylight_Saving {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Daylight_Saving", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Disk_Full {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Disk_Full", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Exception {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Exception", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_File_created {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_File_created", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_File_deleted {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_File_deleted", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Media_inserted {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Media_inserted", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Media_read_error {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Media_read_error", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Media_removed {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Media_removed", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Media_write_error {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Media_write_error", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Offline {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Offline", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Online {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Online", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Power_failure {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Power_failure", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Power_recovery {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Power_recovery", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Reset_Archiving {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Reset_Archiving", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Security {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Security", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Sys_Error {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Sys_Error", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Time_Date_changed {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Time_Date_changed", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Too_Many_Disc_Files {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Too_Many_Disc_Files", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Audit_Wrap_Delete_Error {
            get {
                return ResourceManager.GetString("SM500_Spanish_Audit_Wrap_Delete_Error", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Totalizer_Daylight_Saving {
            get {
                return ResourceManager.GetString("SM500_Spanish_Totalizer_Daylight_Saving", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Totalizer_Edge_Triggered {
            get {
                return ResourceManager.GetString("SM500_Spanish_Totalizer_Edge_Triggered", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Totalizer_First_Stage {
            get {
                return ResourceManager.GetString("SM500_Spanish_Totalizer_First_Stage", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Totalizer_Power_recovery {
            get {
                return ResourceManager.GetString("SM500_Spanish_Totalizer_Power_recovery", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Totalizer_Reset {
            get {
                return ResourceManager.GetString("SM500_Spanish_Totalizer_Reset", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Totalizer_Started {
            get {
                return ResourceManager.GetString("SM500_Spanish_Totalizer_Started", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Totalizer_Stopped {
            get {
                return ResourceManager.GetString("SM500_Spanish_Totalizer_Stopped", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Totalizer_Timed {
            get {
                return ResourceManager.GetString("SM500_Spanish_Totalizer_Timed", resourceCulture);
            }
        }

        internal static string SM500_Spanish_Totalizer_Wrapped {
            get {
                return ResourceManager.GetString("SM500_Spanish_Totalizer_Wrapped", resourceCulture);
            }
        }
    }
}
