using jjvluvOso43tkhmR9Jl;
using jpZEdoOKftyxt6jG8B3;
using T1ObdyOVstanml65QF4;
using TvEdWNOW7xAZ9wE1eE4;

namespace K8qNMvOjo2ONyq8KSPh
{
    /// <summary>The stores and clients of the signed-in account.</summary>
    internal interface CloudCredentials
    {
        /// <summary>Gets the templates store.</summary>
        eHWGLaOum2iiZJ5JQHK sZfnhfEmG5O();

        /// <summary>Gets the reports store.</summary>
        eHWGLaOum2iiZJ5JQHK Reports { get; }

        /// <summary>Gets the workspaces list.</summary>
        ihxmt5OrMW8nJDwCbod PPUnhcOeipK();

        /// <summary>Gets the data sources client.</summary>
        ICloudClient qg2nhdLQtsT();

        /// <summary>Gets the account settings client.</summary>
        IAccountClient UserSettings { get; }
    }
}
