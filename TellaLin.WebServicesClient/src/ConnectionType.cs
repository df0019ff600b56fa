using TellaLin.Dao;
using TellaLin.Interfaces.Core;

namespace TellaLin.WebServicesClient
{
  /// <summary>
  /// Type einer Verbindung
  /// </summary>
  public enum ConnectionType
  {
    /// <summary>
    /// Denkt lokal. Service wird lokal gewrappt.
    /// </summary>
    Local,
    
    /// <summary>
    /// Verbindung ist ein remote Connector
    /// </summary>
    WebService,
  }
}
