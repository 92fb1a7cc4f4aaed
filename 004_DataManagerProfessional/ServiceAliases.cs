// Plugs the Windows service control manager stand-in (stubs/WindowsServices/ServiceController.cs,
// compiled in) in for System.ServiceProcess.ServiceController: the alias wins over
// `using System.ServiceProcess;`, so the project's lines stay as written.
global using ServiceController = WindowsServices.ServiceController;
