/*
 * Declares ICsiElementoImpianto, which exposes an object's type, ID, link, numeric properties and
 * drawing point. Its next and previous neighbours are of the same interface, so elements can be
 * walked as a chain.
 */
namespace selbeZa
{
 public interface ICsiElementoImpianto
 {
  int csiType();
  int getObjID();
  string getLinkName();
  string getLink();
  double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end);
  point3D getImpiantoPoint(int drawmode);
  ICsiElementoImpianto getImpiantoNext();
  ICsiElementoImpianto getImpiantoPrevious();
  string getNomePiano();
  }
}
