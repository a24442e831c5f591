/*
 * Exposes the version string as a constant, which callers embed when they compile.
 */
using System;


namespace BraroTro
{
    public class AssemblyVersion
    {
        public const string Version = "5.13";
    }
}
