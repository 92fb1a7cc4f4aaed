namespace DataManagerProfessional.Classes
{
    /// <summary>
    /// Where a log's annotation markers sit on the chart: the audit, alarm, batch and totalizer
    /// log positions of ChartAnnotationsSettings hold one of these as an int.
    /// </summary>
    public enum AnnotationPosition
    {
        Top = 0,
        Mid = 1,
        Bottom = 2
    }
}
