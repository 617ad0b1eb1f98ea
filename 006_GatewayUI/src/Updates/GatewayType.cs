namespace GatewayUI.Updates;

/// <summary>
/// Enumeration for gateway type.
/// </summary>
public enum GatewayType
{
    /// <summary>
    /// Invalid gateway
    /// </summary>
    Invalid,

    /// <summary>
    /// Appliance gateway
    /// </summary>
    Appliance,

    /// <summary>
    /// Windows gateway
    /// </summary>
    Windows
}
