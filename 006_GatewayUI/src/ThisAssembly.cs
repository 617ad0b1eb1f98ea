/*
 * Assembly-level attributes set the company, product, title and version metadata stored in the
 * binary. ThisAssembly exposes the same values as constants, together with build configuration,
 * release flags and commit details, so code can read them without reflection.
 */
[assembly: System.Reflection.AssemblyCompanyAttribute("gateway.example")]
[assembly: System.Reflection.AssemblyFileVersionAttribute("25.0.18.41424")]
[assembly: System.Reflection.AssemblyInformationalVersionAttribute("25.0.18+a1d086902b")]
[assembly: System.Reflection.AssemblyProductAttribute("SOLTERIX SimplexGate™ Gateway")]
[assembly: System.Reflection.AssemblyTitleAttribute("GatewayUI")]
[assembly: System.Reflection.AssemblyVersionAttribute("25.0.0.0")]

/// <summary>
/// Its constants repeat the attribute values above, so the two must change together.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.7.112.47971")]
internal static class ThisAssembly
{
    internal const string AssemblyConfiguration = "Release";
    internal const string AssemblyFileVersion = "25.0.18.41424";
    internal const string AssemblyInformationalVersion = "25.0.18+a1d086902b";
    internal const string AssemblyName = "GatewayUI";
    internal const string AssemblyTitle = "GatewayUI";
    internal const string AssemblyVersion = "25.0.0.0";
    /// <summary>
    /// The informational version ends with a shortened prefix of this full commit hash.
    /// </summary>
    internal const string GitCommitId = "a1d086902bd81e9d1ca115c69553f7a728bfb9d0";
    /// <summary>
    /// Both release flags are compile-time constants, so checks on them are decided at build time.
    /// </summary>
    internal const bool IsPrerelease = false;
    internal const bool IsPublicRelease = true;
    internal const string RootNamespace = "GatewayUI";
    /// <summary>
    /// Built from a raw tick count with Utc kind, so it carries no local offset.
    /// </summary>
    internal static readonly global::System.DateTime GitCommitAuthorDate = new System.DateTime(638744447080000000, global::System.DateTimeKind.Utc);
    internal static readonly global::System.DateTime GitCommitDate = new System.DateTime(638744447080000000, global::System.DateTimeKind.Utc);
}
