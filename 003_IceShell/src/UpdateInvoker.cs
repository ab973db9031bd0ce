/*
 * Runs an external updater and reports its outcome. The caller fills the public properties,
 * optionally sets database instance details and logical to physical database mappings, and then
 * calls InvokeUpdater. That method serializes everything into one XML UpdateConfiguration
 * document, starts the updater with standard input redirected and writes the document to it. It
 * then waits for whichever comes first: a named event signalled by the updater, which means an
 * update is available, or the updater process exiting with a status code. The outcome is mapped to
 * an UpdateResult, passed to the optional callback and returned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Win32.SafeHandles;
using Microsoft.Win32;

namespace Ice.Shell
{
  internal class UpdateInvoker
  {
    #region Constants
    
    private const string UPDATE_DEFAULT_PROTOCOL = "http";
    private const string AUTO_UPDATE_REGISTRY_KEY_NAME = @"SOFTWARE\Ixrolia Technologies\Auto Update";
    private const string AUTO_UPDATE_PATH_KEY_NAME = "Path";
    private const string AUTO_UPDATE_COMMON_FOLDER_SUBDIRECTORY_PATH = @"Ixrolia Technologies\Update";
    private const string AUTO_UPDATE_APPLICATION_IMAGENAME = "IxroliaUpd.exe";

    #endregion

    /// <summary>
    /// Gives each instance a fresh GUID as the name of the signal event, so that separate invokers
    /// never share an event; the protocol defaults to http until it is overwritten.
    /// </summary>
    public UpdateInvoker()
    {
      databaseMappings = new Dictionary<string, string>();
      UpdateProtocol = UPDATE_DEFAULT_PROTOCOL;
      UpdateAvailableSignalEventName = Guid.NewGuid().ToString();
    }

    public UpdateInvoker(Action<UpdateResult> updateCompleteCallback):this()
    {
      UpdateCompleteCallback = updateCompleteCallback;
    }

    #region Properties

    private Dictionary<string, string> databaseMappings { get; set; }

    public string UpdateProtocol { get; set; }
    public string UpdateServer { get; set; }
    public string UpdateURI { get; set; }    
    public string UpdateExecutableLocation { get; set; }
    public string UpdateExecutableArguments { get; set; }
    public string UpdateExecutableVerb { get; set; }
    public string ServerManifestFilename { get; set; }
    public string CustomBaseURI { get; set; }
    public string CustomManifestFilename { get; set; }
    public string ApplicationName { get; set; }
    public string ApplicationExecutingMutexName { get; set; }
    public string ApplicationStartupLockMutexName { get; set; }
    public string ApplicationDeploymentBasePath { get; set; }
    public string ApplicationRootRegistryKey { get; set; }
    public string ApplicationUserRootRegistryKey { get; set; }
    /// <summary>
    /// Sent to the updater as WaitHandleName in the IPC section and used to open the same named
    /// event in InvokeUpdater, so both sides must see the value that is current at serialization
    /// time.
    /// </summary>
    private string UpdateAvailableSignalEventName { get; set; }
    public ApplicationType ApplicationType { get; set; }
    public string FullPathToApplicationExecutable { get; set; } 
    public string CommandLineArguments { get; set; }
    public string UpdateLogFilename { get; set; }
    public bool AllowBypassingUpdates { get; set; }

    public String DatabaseInstanceName { get; private set; }
    public String DatabaseAuthenticationMechanism { get; private set; }
    public String DatabaseInstanceUsername { get; private set; }
    public String DatabaseInstancePassword { get; private set; }
    private bool DatabaseInstanceInformationIsSet { get; set; }
    public Action<UpdateResult> UpdateCompleteCallback { get; set; } 
   
    #endregion

    #region Methods

    /// <summary>
    /// Must be called before InvokeUpdater for the Database section to contain an Instance element;
    /// username and password default to empty strings, which are written as empty attributes.
    /// </summary>
    public void SetDatabaseInstanceInformation(string instanceName, string authenticationMechanism, string username="", string password="")
    {
      DatabaseInstanceName = instanceName;
      DatabaseAuthenticationMechanism = authenticationMechanism;
      DatabaseInstanceUsername = username;
      DatabaseInstancePassword = password;

      DatabaseInstanceInformationIsSet = true;
    }

    /// <summary>
    /// Blocks the calling thread until the updater either signals or exits, because WaitAny is
    /// given no timeout.
    /// </summary>
    public UpdateResult InvokeUpdater()
    {
      string xml = SerializeWithXDoc();
      int exitCode;

      ProcessStartInfo psi = new ProcessStartInfo(UpdateExecutableLocation);
      psi.RedirectStandardInput = true;
      // Redirecting standard input requires UseShellExecute to be false, otherwise Start throws.
      psi.UseShellExecute = false;
      psi.Arguments = UpdateExecutableArguments;
      psi.Verb = UpdateExecutableVerb;

      using (var updateApp = new Process())
      {
        updateApp.StartInfo = psi;
        updateApp.Start();

        StreamWriter sw = updateApp.StandardInput;
        sw.Write(xml);
        // Closing the writer ends the updater's input stream, so it can tell that the whole
        // configuration has arrived.
        sw.Close();

        // Opens the event by the name already sent in the XML, or creates it if the updater has
        // not done so yet; it is auto-reset and starts unsignalled.
        var ipcEvent = new EventWaitHandle(false, EventResetMode.AutoReset, UpdateAvailableSignalEventName);
        var process = new ManualResetEvent(false);
        // Wraps the process handle with ownsHandle false, so the Process object keeps ownership
        // and its disposal closes the handle.
        process.SafeWaitHandle = new SafeWaitHandle(updateApp.Handle, false);

        var result = WaitHandle.WaitAny(new WaitHandle[] { ipcEvent, process });

        // WaitAny returns the index of the handle that fired: 0 for the signal event, which is
        // recorded as -1, and 1 for process exit, which reads the real exit code. An updater that
        // itself exits with -1 is therefore also treated as update available.
        exitCode = 1 == result ? updateApp.ExitCode : -1;
        ipcEvent.Dispose();
        process.Dispose();
      }

      var updateResult = MapUpdaterExitCodeToUpdateResult(exitCode);
      InvokeCallback(updateResult);

      return updateResult;
    }

    private void InvokeCallback(UpdateResult result)
    {
      if (null == UpdateCompleteCallback)
        return;
      
      UpdateCompleteCallback(result);
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException on a duplicate logical name. Each added mapping also
    /// replaces the event name with a new GUID, which is harmless only because serialization reads
    /// the name later.
    /// </summary>
    public void AddDatabaseMapping(string databaseLogicalName, string databasePhysicalName)
    {
        databaseMappings.Add(databaseLogicalName, databasePhysicalName);

        UpdateAvailableSignalEventName = Guid.NewGuid().ToString();
    }

    /// <summary>
    /// Tries three sources in order. A registry Path value is returned as it stands, while the
    /// common program files folder, when it exists, has the executable name appended. Finally the
    /// executable is looked for under the deployment base path, and if none of these succeed an
    /// InvalidOperationException is thrown.
    /// </summary>
    private string GetUpdaterApplicationExecutablePath()
    {
        var path = GetUpdaterApplicationExecutablePathFromRegistry();

        if (!string.IsNullOrEmpty(path))
            return path;

        path = GetUpdaterApplicationExecutablePathFromCommonProgramFolder();

        if (!string.IsNullOrEmpty(path))
            return Path.Combine(path, AUTO_UPDATE_APPLICATION_IMAGENAME);

        var fileCheck = Path.Combine(ApplicationDeploymentBasePath, AUTO_UPDATE_APPLICATION_IMAGENAME);

        if (File.Exists(fileCheck))
            return fileCheck;

        throw new InvalidOperationException("Could not locate a path to the updater.");
    }

    private static string GetUpdaterApplicationExecutablePathFromCommonProgramFolder()
    {
        var path = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
        path = MergePathWithUpdaterExecutablePath(path);

        if(Directory.Exists(path))
            return path;

        return string.Empty;
    }

    private static string MergePathWithUpdaterExecutablePath(string basePath)
    {
        return Path.Combine(basePath, AUTO_UPDATE_COMMON_FOLDER_SUBDIRECTORY_PATH);
    }

    private static string GetUpdaterApplicationExecutablePathFromRegistry()
    {
      using (var localMachine = Registry.LocalMachine.OpenSubKey(AUTO_UPDATE_REGISTRY_KEY_NAME, false))
      {
        if (null == localMachine)
            return string.Empty;
        
        var value = localMachine.GetValue(AUTO_UPDATE_PATH_KEY_NAME);

        return value?.ToString();
      }
    }

    /// <summary>
    /// Section order in the document is Application, Execution, IPC, Retrieval, Diagnostic and
    /// Database. Null plain-text properties become empty elements.
    /// </summary>
    private string SerializeWithXDoc()
    {
      var document = new XDocument
      (
        new XElement
        ("UpdateConfiguration", 
          CreateApplicationSection(), 
          CreateExecutionSection(), 
          CreateIPCSection(),
          CreateRetrievalSection(), 
          CreateDiagnosticSection(),
          CreateDatabaseSection()
        )
      );

      return document.ToString();
    }

    /// <summary>
    /// -1 is not returned by the process here; InvokeUpdater uses it to stand for a signalled
    /// event. Codes 0 to 3 come from the updater, and any other code maps to Undertermined.
    /// </summary>
    private static UpdateResult MapUpdaterExitCodeToUpdateResult(int exitCode)
    {
      switch (exitCode)
      {
        case -1:
          return UpdateResult.UpdateAvailable;
        case 0:
          return UpdateResult.NoNewUpdatesAvailable;
        case 1:
          return UpdateResult.ErrorCheckingForUpdates;
        case 2:
          return UpdateResult.UpdateCanceled;
        case 3:
          return UpdateResult.ConfigurationFileError;
        default:
          return UpdateResult.Undertermined;
      }
    }

    #region XML Creators

    private XElement CreateApplicationSection()
    {
      var application = new XElement("Application");

      application.Add(new XElement("ApplicationName", ApplicationName));
      // The enum value is written by its member name.
      application.Add(new XElement("ApplicationType", ApplicationType));
      // An XCData node rejects null, so the deployment base path and both registry key properties
      // must be set before InvokeUpdater is called.
      application.Add(new XElement("ApplicationBaseInstallPath", new XCData(ApplicationDeploymentBasePath)));
      application.Add(new XElement("ApplicationRootRegistryKey", new XCData(ApplicationRootRegistryKey)));
      application.Add(new XElement("ApplicationUserRootRegistryKey", new XCData(ApplicationUserRootRegistryKey)));

      return application;
    }

    private XElement CreateExecutionSection()
    {
      var execution = new XElement("Execution");

      // Formatting with {0} turns a null property into an empty string, so these CDATA nodes
      // accept unset values.
      execution.Add(new XElement("ExecutablePath", new XCData(string.Format("{0}", FullPathToApplicationExecutable))));
      execution.Add(new XElement("CommandLineArguments", new XCData(string.Format("{0}", CommandLineArguments))));

      return execution;
    }

    private XElement CreateIPCSection()
    {
      var ipc = new XElement("IPC");

      ipc.Add(GetProcessInformation());
      // This is the name the updater has to signal to report that an update is available before it
      // exits.
      ipc.Add(new XElement("WaitHandleName", UpdateAvailableSignalEventName));
      ipc.Add(new XElement("ApplicationStartupLockMutexName", ApplicationStartupLockMutexName));
      ipc.Add(new XElement("ApplicationRunningMutexName", ApplicationExecutingMutexName));

      return ipc;
    }

    private XElement CreateRetrievalSection()
    {
      var retrieval = new XElement("Retrieval");

      retrieval.Add(new XElement("UpdateProtocol", UpdateProtocol));
      retrieval.Add(new XElement("UpdateHost", UpdateServer));
      retrieval.Add(new XElement("UpdateBaseURI", UpdateURI));
      retrieval.Add(new XElement("ManifestFilename", ServerManifestFilename));
      retrieval.Add(new XElement("CustomUpdateBaseURI", CustomBaseURI));
      retrieval.Add(new XElement("CustomManifestFilename", CustomManifestFilename));

      return retrieval;
    }

    private XElement CreateDiagnosticSection()
    {
      var diagnostics = new XElement("Diagnostic");

      diagnostics.Add(new XElement("UpdateLogFilename", new XCData(string.Format("{0}", UpdateLogFilename))));
      diagnostics.Add(new XElement("UpdateLogMask", "ALL"));
      // A boolean is written as the lowercase text true or false.
      diagnostics.Add(new XElement("AllowUpdateBypass", AllowBypassingUpdates));

      return diagnostics;
    }


    private XElement CreateDatabaseSection()
    {
      var database = new XElement("Database");
      
      // Without instance information the section is an empty Database element, and any mappings
      // are left out as well.
      if ( ! this.DatabaseInstanceInformationIsSet )
        return database;
      
      var instance = new XElement("Instance",
                                  new XAttribute( "Name"          , DatabaseInstanceName )         ,
                                  new XAttribute( "Authentication", DatabaseAuthenticationMechanism) ,
                                  new XAttribute( "Username"      , DatabaseInstanceUsername )      ,
                                  new XAttribute( "Password"      , DatabaseInstancePassword )
                                  );

      // Each mapping becomes a child Database element of the Instance, holding its logical name
      // and its physical name.
      foreach(var mapping in this.databaseMappings)
      {
        instance.Add(new XElement("Database", 
                                  new XAttribute("Name"        , mapping.Key) ,
                                  new XAttribute("PhysicalName", mapping.Value)
                                 )
                    );
      }

      database.Add(instance);

      return database;
    }
    #endregion

    #region Process/AutoUpdateApp Helpers

    /// <summary>
    /// The list of process IDs covers every process with the same name as this one, the calling
    /// process included, so the updater can see all running instances.
    /// </summary>
    private static XElement GetProcessInformation()
    {
      int processId = Process.GetCurrentProcess().Id;

      return new XElement("ProcessIDs",
                          new XAttribute("CallingProcessID", processId),
                          GetAllRunningProcessIDs());
    }

    private static XElement[] GetAllRunningProcessIDs()
    {
      var processName = Process.GetCurrentProcess().ProcessName;
      return GetAllRunningProcessIDs(processName);
    }

    private static XElement[] GetAllRunningProcessIDs(string processName)
    {
      return Process.GetProcessesByName(processName).Select(p => { using (p) return new XElement("ProcessID", p.Id); }).ToArray();
    }
    #endregion

    #endregion

  }
}
