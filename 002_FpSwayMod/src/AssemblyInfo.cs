using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Information about this assembly is defined by the following attributes.

[assembly: AssemblyTitle("ScopeGlobal")]
[assembly: AssemblyDescription("A mod prohbits scope from going down in global chat.")]
[assembly: AssemblyProduct("")]
[assembly: AssemblyCopyright("Copyright Â©  2020")]
[assembly: AssemblyVersion("1.0.0.0")]

// The following GUID is for the ID of the typelib if this project is exposed to COM.
[assembly: ComVisible(false)]

// The example host and the tests write the settings file by the table's names.
[assembly: InternalsVisibleTo("FpSwayHost")]
[assembly: InternalsVisibleTo("FpSwayMod.Tests")]
