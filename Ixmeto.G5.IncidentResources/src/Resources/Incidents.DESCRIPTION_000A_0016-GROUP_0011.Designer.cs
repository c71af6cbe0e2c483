namespace Ixmeto.G5.IncidentResources.Resources {
    internal partial class Incidents {
        
        internal static string INCIDENT_DESCRIPTION_000A_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000A_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000A_0019 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000A_0019", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000A_001A {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000A_001A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000A_001B {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000A_001B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000A_001D {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000A_001D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000B_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000B_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000B_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000B_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000B_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000B_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000B_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000B_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000B_000A {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000B_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000B_000B {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000B_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000B_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000B_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000B_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000B_0015", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000B_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000B_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000B_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000B_0017", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000B_001C {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000B_001C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000B_001E {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000B_001E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000E_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000E_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000E_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000E_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000E_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000E_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000E_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000E_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000E_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000E_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000E_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000E_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000E_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000E_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_000E_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_000E_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0021_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0021_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0021_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0021_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0021_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0021_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0021_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0021_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0021_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0021_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0021_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0021_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0021_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0021_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0023_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0023_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0024_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0024_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0024_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0024_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0024_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0024_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0024_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0024_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0024_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0024_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0024_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0024_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0025_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0025_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0025_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0025_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0025_000A {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0025_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0025_000D {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0025_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0025_0013 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0025_0013", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0025_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0025_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0025_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0025_0015", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0025_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0025_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0025_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0025_0017", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0025_0018 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0025_0018", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0025_0019 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0025_0019", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0025_001A {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0025_001A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0025_001B {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0025_001B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0025_001C {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0025_001C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0025_001F {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0025_001F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0026_000A {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0026_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0026_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0026_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0026_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0026_0011", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0026_0012 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0026_0012", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0026_0013 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0026_0013", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0026_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0026_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0026_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0026_0015", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0026_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0026_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0026_001F {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0026_001F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0028_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0028_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0029_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0029_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0029_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0029_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0029_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0029_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0029_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0029_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0029_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0029_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0029_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0029_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_000A {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_000B {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_000C {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_000D {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_000E {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_000F {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_0011", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_0013 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_0013", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_0015", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_0017", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_0018 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_0018", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_0019 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_0019", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_001A {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_001A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_001B {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_001B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_001C {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_001C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002A_001F {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002A_001F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002B_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002B_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002B_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002B_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002B_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002B_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002B_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002B_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002B_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002B_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002B_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002B_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002B_000A {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002B_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002B_000B {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002B_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002B_000C {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002B_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002C_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002C_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002C_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002C_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002C_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002C_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002C_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002C_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002E_000A {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002E_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002E_0012 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002E_0012", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002E_0013 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002E_0013", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002E_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002E_0017", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002E_001D {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002E_001D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002E_001E {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002E_001E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002F_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002F_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002F_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002F_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002F_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002F_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002F_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002F_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002F_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002F_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002F_000D {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002F_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_002F_000F {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_002F_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0030_000B {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0030_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0030_000C {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0030_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0030_000D {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0030_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0030_000E {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0030_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0030_000F {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0030_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0030_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0030_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0030_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0030_0011", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0030_0012 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0030_0012", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0030_0013 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0030_0013", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0030_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0030_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0030_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0030_0015", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0030_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0030_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0030_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0030_0017", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0030_0019 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0030_0019", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0030_001B {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0030_001B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0030_001D {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0030_001D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0030_001F {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0030_001F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0031_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0031_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0031_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0031_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0031_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0031_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0031_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0031_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0031_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0031_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0032_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0032_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0033_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0033_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0034_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0034_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0034_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0034_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_DESCRIPTION_0034_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_DESCRIPTION_0034_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_GROUP_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_GROUP_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_GROUP_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_GROUP_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_GROUP_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_GROUP_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_GROUP_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_GROUP_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_GROUP_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_GROUP_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_GROUP_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_GROUP_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_GROUP_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_GROUP_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_GROUP_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_GROUP_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_GROUP_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_GROUP_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_GROUP_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_GROUP_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_GROUP_000A {
            get {
                return ResourceManager.GetString("INCIDENT_GROUP_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_GROUP_000B {
            get {
                return ResourceManager.GetString("INCIDENT_GROUP_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_GROUP_000C {
            get {
                return ResourceManager.GetString("INCIDENT_GROUP_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_GROUP_000D {
            get {
                return ResourceManager.GetString("INCIDENT_GROUP_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_GROUP_000E {
            get {
                return ResourceManager.GetString("INCIDENT_GROUP_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_GROUP_000F {
            get {
                return ResourceManager.GetString("INCIDENT_GROUP_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_GROUP_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_GROUP_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_GROUP_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_GROUP_0011", resourceCulture);
            }
        }
    }
}
