// A namespace that 049's files name in a using directive and take no type from; the program's types of
// this namespace are in no part.
namespace Alnotor.Localization
{
}
