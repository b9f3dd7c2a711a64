// Namespaces the water-supply, irrigation and pressure-network files import; they hold nothing.
namespace csiCad { }
namespace csiSit { }
namespace csiProject { }
namespace csiFM { }
namespace csiFogna { }
namespace MgdView { }
namespace csiSdF { }
namespace B2GeoInter { }
namespace edsLibrary.SO { }
namespace edsLibrary.SO.CAD { }
