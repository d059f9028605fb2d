// The namespace of the documents that 066's IParentDocument and EmitSignsDoc12 import; its classes are in no part.
namespace MelleVia.KIZ.DB.Documents
{
}
