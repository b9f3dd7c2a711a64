// csiAperturaMuro.cs and csiAperturaVano.cs import these namespaces without using them; they hold nothing.
namespace edscomponent { }
namespace edscomponentview { }
namespace edsLibrary.SistemiRiferimento { }
