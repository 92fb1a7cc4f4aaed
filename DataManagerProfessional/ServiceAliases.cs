// Plugs the Windows service control manager and WMI stand-in (stubs/WindowsServices, compiled in) in
// for System.ServiceProcess.ServiceController and System.Management: the aliases win over
// `using System.ServiceProcess;` and `using System.Management;`, so the project's lines stay as written.
global using ServiceController = WindowsServices.ServiceController;
global using SelectQuery = WindowsServices.SelectQuery;
global using ManagementObjectSearcher = WindowsServices.ManagementObjectSearcher;
global using ManagementObject = WindowsServices.ManagementObject;
