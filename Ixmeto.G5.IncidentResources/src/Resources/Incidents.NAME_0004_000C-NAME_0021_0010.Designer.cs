namespace Ixmeto.G5.IncidentResources.Resources {
    internal partial class Incidents {
        
        internal static string INCIDENT_NAME_0004_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0004_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0004_000E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0004_000F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0004_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0004_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_0011", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0004_0012 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_0012", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0004_0013 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_0013", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0004_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0004_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_0015", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0004_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0004_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_0017", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0004_0018 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0004_0018", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0005_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0005_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0005_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0005_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0005_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0005_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0005_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0005_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0005_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0005_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0005_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0005_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0005_000F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0005_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0005_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0005_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0005_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0005_0011", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0005_0012 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0005_0012", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0005_0013 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0005_0013", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0005_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0005_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0005_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0005_0017", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0005_0018 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0005_0018", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0005_0019 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0005_0019", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0005_001A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0005_001A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0005_001E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0005_001E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0005_001F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0005_001F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0006_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0006_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0006_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0006_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0006_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0006_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0006_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0006_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0006_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0006_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0006_000E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0006_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0007_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0007_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0007_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0007_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0007_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0007_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0007_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0007_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0007_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0007_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0007_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0007_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0007_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0007_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0007_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0007_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0008_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0008_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0008_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0008_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_000E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_000F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_0011", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_0012 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_0012", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_0013 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_0013", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_0015", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_0017", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_0018 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_0018", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_0019 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_0019", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_001A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_001A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_001B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_001B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_001C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_001C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_001D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_001D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_001E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_001E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0009_001F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0009_001F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_000E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_000F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_0011", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_0012 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_0012", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_0013 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_0013", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_0015", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_0019 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_0019", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_001A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_001A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_001B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_001B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000A_001D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000A_001D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000B_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000B_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000B_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000B_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000B_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000B_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000B_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000B_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000B_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000B_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000B_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000B_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000B_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000B_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000B_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000B_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000B_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000B_0015", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000B_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000B_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000B_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000B_0017", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000B_0018 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000B_0018", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000B_001C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000B_001C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000B_001D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000B_001D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000B_001E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000B_001E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000B_001F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000B_001F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000C_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000C_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000C_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000C_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000C_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000C_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000C_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000C_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000C_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000C_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000C_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000C_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000E_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000E_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000E_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000E_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000E_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000E_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000E_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000E_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000E_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000E_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000E_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000E_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000E_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000E_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000E_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000E_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000F_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000F_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000F_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000F_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000F_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000F_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000F_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000F_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000F_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000F_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000F_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000F_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000F_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000F_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000F_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000F_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000F_000E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000F_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000F_000F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000F_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_000F_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_000F_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0010_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0010_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0010_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0010_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0010_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0010_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0010_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0010_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0010_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0010_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0010_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0010_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0010_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0010_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0010_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0010_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0010_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0010_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0011_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0011_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0011_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0011_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0011_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0011_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0011_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0011_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0011_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0011_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0011_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0011_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0011_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0011_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0011_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0011_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0011_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0011_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0011_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0011_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0011_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0011_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0011_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0011_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0011_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0011_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0011_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0011_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0011_000E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0011_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0011_000F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0011_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_000E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_000F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_0010", resourceCulture);
            }
        }
    }
}
