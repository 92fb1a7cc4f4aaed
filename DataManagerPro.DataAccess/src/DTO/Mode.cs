namespace DataManagerPro.DataAccess.DTO
{
    /// <summary>
    /// What a schedule screen does with the schedule it shows.
    /// </summary>
    public enum Mode
    {
        Add,
        Edit,
        View
    }
}
