using System.Reflection;


[assembly: AssemblyVersion("2.1.0.495")]
