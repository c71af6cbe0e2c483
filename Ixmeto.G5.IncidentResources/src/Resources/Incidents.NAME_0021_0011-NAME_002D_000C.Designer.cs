namespace Ixmeto.G5.IncidentResources.Resources {
    internal partial class Incidents {
        
        internal static string INCIDENT_NAME_0021_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_0011", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_0012 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_0012", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_0013 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_0013", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0021_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0021_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0022_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0022_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0022_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0022_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0022_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0022_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0022_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0022_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0022_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0022_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0022_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0022_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0022_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0022_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0022_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0022_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0022_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0022_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0022_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0022_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0022_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0022_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0022_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0022_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0022_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0022_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0022_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0022_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0023_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0023_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0023_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0023_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0023_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0023_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0023_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0023_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0023_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0023_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0023_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0023_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0023_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0023_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0024_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0024_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0024_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0024_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0024_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0024_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0024_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0024_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0024_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0024_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0024_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0024_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0024_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0024_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0024_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0024_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_000E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_000F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0011", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0012 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0012", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0013 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0013", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0015", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0017", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0018 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0018", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_0019 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_0019", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_001A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_001A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_001B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_001B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_001C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_001C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_001D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_001D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_001E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_001E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0025_001F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0025_001F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_000E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_000F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0011", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0012 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0012", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0013 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0013", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0015", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0017", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0018 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0018", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_0019 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_0019", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_001A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_001A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_001B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_001B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_001C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_001C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_001D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_001D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_001E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_001E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0026_001F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0026_001F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0028_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0028_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0028_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0028_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0028_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0028_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0028_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0028_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0028_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0028_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0028_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0028_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0028_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0028_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0028_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0028_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0028_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0028_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0028_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0028_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0028_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0028_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0028_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0028_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0028_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0028_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0028_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0028_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0029_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0029_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0029_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0029_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0029_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0029_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0029_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0029_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0029_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0029_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0029_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0029_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0029_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0029_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_0029_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_0029_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_000E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_000F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0010 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0010", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0011 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0011", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0012 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0012", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0013 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0013", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0014 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0014", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0015 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0015", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0016 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0016", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0017 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0017", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0018 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0018", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_0019 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_0019", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_001A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_001A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_001B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_001B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_001C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_001C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_001D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_001D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_001E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_001E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002A_001F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002A_001F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002B_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002B_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002B_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002B_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002B_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002B_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002B_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002B_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002B_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002B_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002B_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002B_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002B_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002B_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002B_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002B_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002B_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002B_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002B_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002B_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002B_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002B_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002B_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002B_000C", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002B_000D {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002B_000D", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002B_000E {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002B_000E", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002B_000F {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002B_000F", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002C_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002C_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002C_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002C_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002C_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002C_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002C_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002C_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002D_0000 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002D_0000", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002D_0001 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002D_0001", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002D_0002 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002D_0002", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002D_0003 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002D_0003", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002D_0004 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002D_0004", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002D_0005 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002D_0005", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002D_0006 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002D_0006", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002D_0007 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002D_0007", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002D_0008 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002D_0008", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002D_0009 {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002D_0009", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002D_000A {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002D_000A", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002D_000B {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002D_000B", resourceCulture);
            }
        }
        
        internal static string INCIDENT_NAME_002D_000C {
            get {
                return ResourceManager.GetString("INCIDENT_NAME_002D_000C", resourceCulture);
            }
        }
    }
}
