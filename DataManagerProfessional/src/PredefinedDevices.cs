namespace DataManagerProfessional
{
    /// <summary>
    /// Recorders whose archive layout the schedules treat apart. The name is the one the device's
    /// entry in app.config ("DeviceN", last field) gives as its secondary storage file.
    /// </summary>
    public enum PredefinedDevices
    {
        PRIDERIX200
    }
}
