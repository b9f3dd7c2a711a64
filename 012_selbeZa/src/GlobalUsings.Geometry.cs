// csiMath.geometry is selbeZa.geometry; the namespaces edsLibrary.Geometry and edsLibrary.Math, imported by some files, hold nothing yet.
global using csiMath = selbeZa;

namespace edsLibrary.Geometry { }
namespace edsLibrary.Math { }
