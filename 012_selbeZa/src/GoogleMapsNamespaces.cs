// zenlelixApp.cs imports the maps client's namespaces without using them; until that client is in the build they are declared empty here.
namespace Google.Maps { }
namespace Google.Maps.StreetView { }
namespace Google.Maps.Direction { }
namespace Google.Maps.Geocoding { }
namespace Google.Maps.PlaceDetails { }
namespace Google.Maps.Places { }
namespace Google.Maps.StaticMaps { }
