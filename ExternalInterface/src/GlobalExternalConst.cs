/*
 * Holds shared name constants and builds the named-pipe address of the client services from agent
 * and interface versions.
 */
using System.ServiceModel;
using System.Runtime.Serialization.Json;


namespace ExternalInterface {
  public static class GlobalExternalConst {
    public const string ProE = "PRO/Engineer";
    public const string MathCad = "MathCad";
    public const string AutoCad = "AutoCad";
    public const string ProEClientAppName = "ProE";
    public const string WPPSupportedProE = "Wildfire 4.0";
    public const string WPPServiceBaseUri = "net.pipe://localhost/WindchillProductPointClientServices";

    /// <summary>
    /// For example, agentVer "2.0" and interfaceVer 3 give WPPServiceBaseUri followed by
    /// "/Agent-2.0-3".
    /// </summary>
    static public string BuildServiceAddress(string agentVer, int interfaceVer) {
      return (string.Format("{0}/Agent-{1}-{2}", WPPServiceBaseUri, agentVer, interfaceVer));
    }
  }

}
