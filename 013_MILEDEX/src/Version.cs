using System.Reflection;

/// <summary>
/// Application and assembly version info for AdapterLib_Iscus.dll
/// </summary>
[assembly:AssemblyTitleAttribute("DetoxEX instrument adapter")]
[assembly:AssemblyVersionAttribute("2.1.0.495")]
[assembly:AssemblyDescriptionAttribute("270703001")]
[assembly:AssemblyCompanyAttribute("MILEDEX Microdialysis")]
