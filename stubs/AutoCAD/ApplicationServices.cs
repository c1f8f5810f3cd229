// Stand-in for AutoCAD's Autodesk.AutoCAD.ApplicationServices and EditorInput (AutoCAD is a
// host these machines lack): documents opened from plain text drawing files, a command line that
// prints to the console, system variables and the Idle event.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        private static readonly Dictionary<string, object> _SystemVariables =
            new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) { { "TRUSTEDPATHS", "" } };

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        /// <summary>Raised when the window message queue is empty, as AutoCAD's Idle is.</summary>
        public static event EventHandler Idle
        {
            add { System.Windows.Forms.Application.Idle += value; }
            remove { System.Windows.Forms.Application.Idle -= value; }
        }

        public static object GetSystemVariable(string name)
        {
            if (!_SystemVariables.ContainsKey(name))
                throw new ArgumentException("Unknown system variable: " + name);
            return _SystemVariables[name];
        }

        public static void SetSystemVariable(string name, object value)
        {
            if (!_SystemVariables.ContainsKey(name))
                throw new ArgumentException("Unknown system variable: " + name);
            _SystemVariables[name] = value;
        }

        /// <summary>The stand-in shows an alert on the command line.</summary>
        public static void ShowAlertDialog(string message)
        {
            Console.WriteLine();
            Console.WriteLine("[Alert] " + message.Replace("\n", "\n        "));
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public sealed class DocumentCollection
    {
        public Document MdiActiveDocument { get; set; }

        /// <summary>Opens a drawing file and makes it the active document and working database.</summary>
        public Document Open(string fileName)
        {
            Document document = new Document(new Database(fileName));
            MdiActiveDocument = document;
            HostApplicationServices.WorkingDatabase = document.Database;
            return document;
        }
    }

    public sealed class Document
    {
        internal Document(Database database)
        {
            Database = database;
            Editor = new Editor();
        }

        public Database Database { get; private set; }
        public Editor Editor { get; private set; }

        /// <summary>Stand-in only: what SendStringToExecute queued for the host's command line.</summary>
        public Queue<string> SentStrings { get; } = new Queue<string>();

        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            SentStrings.Enqueue(command);
        }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>The command line: the stand-in prints its messages to the console.</summary>
    public sealed class Editor
    {
        public void WriteMessage(string message)
        {
            Console.Write(message);
        }
    }
}
