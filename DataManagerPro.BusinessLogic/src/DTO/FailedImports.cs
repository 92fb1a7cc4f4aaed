/*
 * Pairs a file name with the error message from its failed import.
 */
#region Reference

#endregion

namespace DataManagerPro.BusinessLogic.DTO
{
    #region Reference

    #endregion

    public struct FailedImports
    {
        public string fileName;
        public string errorMessage;
    }
}
