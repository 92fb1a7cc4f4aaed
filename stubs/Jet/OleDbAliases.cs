// Plugs the Jet database engine stand-in (stubs/Jet, over SQLite) in for System.Data.OleDb:
// these aliases win over `using System.Data.OleDb;`, so the project's lines stay as written.
global using OleDbConnection = Jet.OleDbConnection;
global using OleDbCommand = Jet.OleDbCommand;
global using OleDbParameter = Jet.OleDbParameter;
global using OleDbType = Jet.OleDbType;
global using OleDbDataAdapter = Jet.OleDbDataAdapter;
global using OleDbDataReader = Jet.OleDbDataReader;
global using OleDbException = Jet.OleDbException;
global using OleDbTransaction = Jet.OleDbTransaction;
global using OleDbCommandBuilder = Jet.OleDbCommandBuilder;
