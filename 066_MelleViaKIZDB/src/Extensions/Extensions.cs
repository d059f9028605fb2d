// The namespace of the extensions that 066's RequiredDressModelTemplate imports; the string extension it calls,
// EqualsIgnoreCase, is System.String_Extensions in Alnotor.Common.
namespace MelleVia.KIZ.DB.Extensions
{
}
