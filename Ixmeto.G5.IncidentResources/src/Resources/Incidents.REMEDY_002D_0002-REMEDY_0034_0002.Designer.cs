namespace Ixmeto.G5.IncidentResources.Resources {
internal partial class Incidents {

    internal static string INCIDENT_REMEDY_002D_0002 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002D_0002", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002D_0003 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002D_0003", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002D_0004 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002D_0004", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002D_0005 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002D_0005", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002D_0006 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002D_0006", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002D_0007 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002D_0007", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002D_0008 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002D_0008", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002D_0009 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002D_0009", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002D_000A {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002D_000A", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002D_000B {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002D_000B", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002D_000C {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002D_000C", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002D_000D {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002D_000D", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_0000 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_0000", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_0001 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_0001", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_0002 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_0002", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_0003 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_0003", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_0004 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_0004", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_0005 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_0005", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_0006 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_0006", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_0007 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_0007", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_0008 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_0008", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_0009 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_0009", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_000A {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_000A", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_000B {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_000B", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_000C {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_000C", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_000D {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_000D", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_000E {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_000E", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_000F {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_000F", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_0011 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_0011", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_0012 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_0012", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_0013 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_0013", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_0014 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_0014", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_0015 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_0015", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_0017 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_0017", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_0018 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_0018", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_0019 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_0019", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_001A {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_001A", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_001B {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_001B", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_001D {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_001D", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_001E {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_001E", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002E_001F {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002E_001F", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002F_0000 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002F_0000", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002F_0001 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002F_0001", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002F_0002 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002F_0002", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002F_0003 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002F_0003", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002F_0004 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002F_0004", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002F_0005 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002F_0005", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002F_0006 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002F_0006", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002F_0007 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002F_0007", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002F_0008 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002F_0008", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002F_0009 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002F_0009", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002F_000F {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002F_000F", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_002F_0010 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_002F_0010", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_0031_0000 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_0031_0000", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_0031_0001 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_0031_0001", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_0031_0002 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_0031_0002", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_0031_0003 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_0031_0003", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_0031_0004 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_0031_0004", resourceCulture);
        }
    }

    internal static string INCIDENT_REMEDY_0034_0002 {
        get {
            return ResourceManager.GetString("INCIDENT_REMEDY_0034_0002", resourceCulture);
        }
    }
}
}
