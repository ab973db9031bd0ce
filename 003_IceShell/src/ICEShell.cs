/*
 * Enumerations for the kind of application being updated and for the outcome of an update attempt,
 * which decides whether the launcher starts the main application.
 */
using System.ComponentModel;

// ReSharper disable once CheckNamespace
namespace Ice.Shell {
    [DefaultValue(ApplicationType.Client)]
    public enum ApplicationType {
        [Description("Specified that the application is a client, typically with a UI")]
        Client,
        [Description("Specified that the application is a service, typically without a UI")] Service
    }

    [DefaultValue(UpdateResult.NoNewUpdatesAvailable)]
    public enum UpdateResult {
        /// <summary>
        /// Set to -1, below the other values, which count up from 0.
        /// </summary>
        Undertermined = -1,
        NoNewUpdatesAvailable = 0,
        UpdateAvailable,
        ConfigurationFileError,
        ErrorCheckingForUpdates,
        UpdateCanceled
    }
}
