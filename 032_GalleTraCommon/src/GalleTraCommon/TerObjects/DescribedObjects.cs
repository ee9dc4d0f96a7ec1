namespace GalleTraCommon.TerObjects
{
    // The object kinds the host describes only by a text; TerObjectFactory creates them.
    public class RoadCrossing : TerObject { }

    public class Excavation : TerObject { }

    public class DwgInsert : TerObject { }

    public class IfcInsert : TerObject { }

    public class DxfGeoObject : TerObject { }

    public class IfcProductObject : TerObject { }

    public class UnknownObject : TerObject { }

    public class QuickSection : TerObject { }
}
