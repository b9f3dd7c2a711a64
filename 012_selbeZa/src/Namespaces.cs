// Namespaces the model files import without using anything from them (uSdM, for one, is selbeZa.uSdM); they hold
// nothing.
namespace edsLibrary.utilityGrd { }
namespace edsLibrary.Geometry { }
namespace edsLibrary.Math { }
namespace edsLibrary.SistemiRiferimento { }
namespace edsLibrary.SO.CAD { }
namespace edscomponent { }
namespace edscomponentview { }
namespace selbeZa.templates { }
namespace selbeZa._csiClasses { }
namespace csiCad { }
namespace csiSit { }
namespace csiProject { }
namespace csiFM { }
namespace csiFogna { }
namespace csiSdF { }
namespace MgdView { }
namespace B2GeoInter { }
namespace EntityFrameworkManager { }
namespace Entity { }
namespace Utility { }
namespace csiSQL { }
