/*
 * Wraps two native functions, exported in a 32-bit and a 64-bit DLL, that run a key-based
 * protection check and set an application path. Every call picks the DLL that matches the process
 * bitness, read from IntPtr.Size. Key, program, module and image-file values are kept in fields
 * and passed to the check. ErrCode and ErrStr record only exceptions raised during
 * InstantProtection, such as a DLL that cannot be loaded. A false result from the native check
 * itself leaves ErrCode at SUCCESS.
 */
using System;
using System.Security.Cryptography;

namespace Ekc
{
  public class InstantKeyCheck
  {

    [System.Runtime.InteropServices.DllImport(EKCDLL32, CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "H81")]
    private static extern bool fncInstantProtection32(IntPtr hWnd, string AppPath, UInt32 KeyID, UInt16 ProgramID,
                                                      UInt16 ModuleID, string SystemImageFile);

    [System.Runtime.InteropServices.DllImport(EKCDLL64, CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "H81")]
    private static extern bool fncInstantProtection64(IntPtr hWnd, string AppPath, UInt32 KeyID, UInt16 ProgramID,
                                                      UInt16 ModuleID, string SystemImageFile);

    [System.Runtime.InteropServices.DllImport(EKCDLL32, CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "H9A")]
    private static extern void fncSetAppPath32(string AppPath);

    [System.Runtime.InteropServices.DllImport(EKCDLL64, CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "H9A")]
    private static extern void fncSetAppPath64(string AppPath);

    public const string EKCDLL32 = "Ekc3220.dll";
    public const string EKCDLL64 = "Ekc6420.dll";
    public const int SUCCESS = 0;
    public const int EXCEPTION_ERR = 90;

    protected UInt32 m_lKeyID;
    protected Int32 m_nProgramID;
    protected Int32 m_nModuleID;
    protected string m_strSystemImageFile;
    protected string m_strAppPath;
    protected Int32 m_nErrCode;
    protected string m_strErrStr;

    public InstantKeyCheck()
    {
      InitProp();
      InitResProp();
    }

    /// <summary>
    /// Setting AppPath last calls into the native DLL while the object is being built; if that call
    /// throws, AppPath stays empty.
    /// </summary>
    public InstantKeyCheck(UInt32 nKeyID, Int32 nProgramID, Int32 nModuleID, string strSystemImageFile, string strAppPath)
    {
      InitProp();
      InitResProp();
      KeyID = nKeyID;
      ProgramID = nProgramID;
      ModuleID = nModuleID;
      SystemImageFile = strSystemImageFile;
      AppPath = strAppPath;
    }

    public bool InstantProtection(IntPtr hWnd)
    {
      try
      {
        // Error state is cleared on every call, so ErrCode and ErrStr describe only the latest
        // check.
        InitResProp();

        if (isProcess64())
        {
          // The program and module IDs are narrowed to 16 bits without a range check, so 70000 is
          // passed as 4464.
          return fncInstantProtection64(hWnd, m_strAppPath, m_lKeyID, 
            (UInt16)m_nProgramID, (UInt16)m_nModuleID, m_strSystemImageFile);
        }
        return fncInstantProtection32(hWnd, m_strAppPath, m_lKeyID,
            (UInt16)m_nProgramID, (UInt16)m_nModuleID, m_strSystemImageFile);
      }
      catch (System.Exception e)
      {
        HandleException(e.Message);
        return false;
      }
    }

    public UInt32 KeyID
    {
      set { m_lKeyID = value; }
      get { return m_lKeyID; }
    }

    public Int32 ProgramID
    {
      set { m_nProgramID = value; }
      get { return m_nProgramID; }
    }

    public Int32 ModuleID
    {
      set { m_nModuleID = value; }
      get { return m_nModuleID; }
    }

    public string SystemImageFile
    {
      set { m_strSystemImageFile = value; }
      get { return m_strSystemImageFile; }
    }

    public string AppPath
    {
      // The path is sent to the native DLL first and stored only if that call returns. Any
      // exception is swallowed, so a failed call leaves the old value in place and sets no error
      // code.
      set
      {
        try
        {
          if (isProcess64())
          {
            fncSetAppPath64(value);
          }
          else
          {
            fncSetAppPath32(value);
          }

          m_strAppPath = value;
        }
        catch
        {

        }
      }
      get { return m_strAppPath; }
    }

    public int ErrCode
    {
      get { return m_nErrCode; }
    }

    public string ErrStr
    {
      get { return m_strErrStr; }
    }

    protected void HandleException(string strMessage)
    {
      m_nErrCode = EXCEPTION_ERR;
      m_strErrStr = strMessage;
    }

    protected void InitProp()
    {
      m_lKeyID = 0;
      m_nProgramID = 0;
      m_nModuleID = 0;
      m_strSystemImageFile = "";
      m_strAppPath = "";
    }

    protected void InitResProp()
    {
      m_nErrCode = SUCCESS;
      m_strErrStr = "";
    }

    /// <summary>
    /// Eight-byte pointers mean a 64-bit process, which selects the Ekc6420 entry points.
    /// </summary>
    protected bool isProcess64()
    {
      if (IntPtr.Size == 8) return true;
      return false;
    }

  }
}
