// Namespaces the tender, maintenance, price-list and alignment files import without using anything from them.
namespace EntityFrameworkManager { }
namespace Entity { }
namespace Utility { }
namespace edsLibrary.SO.CAD { }
