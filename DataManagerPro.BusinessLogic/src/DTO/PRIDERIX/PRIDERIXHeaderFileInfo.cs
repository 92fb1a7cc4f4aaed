/*
 * Two fixed integers, LogScaleConstant and LinearScaleConstant, with no logic attached here.
 */
namespace DataManagerPro.BusinessLogic.DTO.PRIDERIX
{
  public class PRIDERIXHeaderFileInfo
  {
    public const int LogScaleConstant = 13752;
    public const int LinearScaleConstant = 13748;
  }
}
