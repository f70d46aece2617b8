using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly:AssemblyTitle("Command Player")]
[assembly:AssemblyDescription("A single Command evidence file viewing application.")]
[assembly:AssemblyConfiguration("")]
[assembly:AssemblyCompany("Contoso Imaging")]
[assembly:AssemblyProduct("Command Player")]
[assembly:AssemblyCopyright("Contoso Imaging")]
[assembly:AssemblyTrademark("")]
[assembly:AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.
[assembly:ComVisible(false)]

#pragma warning disable CS3016
#pragma warning disable CS3015
#pragma warning disable CS3009
#pragma warning disable CS3008
#pragma warning disable CS3002
#pragma warning disable CA2200
#pragma warning disable CA2153
#pragma warning disable CA2118
#pragma warning disable CA2108
#pragma warning disable CA2105
#pragma warning disable CA2104
#pragma warning disable CA2103
#pragma warning disable CA2102
#pragma warning disable CA2101
#pragma warning disable CA1413
#pragma warning disable 0169
#pragma warning disable 1058

[assembly:CLSCompliant(true)]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
[assembly: AssemblyVersion("2.7.1.14")]
[assembly: AssemblyFileVersionAttribute("2.7.1.14")]
