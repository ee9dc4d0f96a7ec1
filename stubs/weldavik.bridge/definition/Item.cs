// Stand-in for the CAD host's bridge API: one entry of a definition.
namespace weldavik.bridge.definition
{
	public class Item
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }

		public Item(string sId, string sName, string sDescription)
		{
			Id = sId;
			Name = sName;
			Description = sDescription;
		}
	}
}
