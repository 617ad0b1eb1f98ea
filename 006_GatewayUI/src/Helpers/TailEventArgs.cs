/*
 * Carries a single line that Tail raises through its Changed event.
 */
using System;

namespace GatewayUI.Helpers;

public class TailEventArgs : EventArgs
{
    public required string Line { get; init; }
}
