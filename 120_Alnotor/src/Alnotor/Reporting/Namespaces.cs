// A namespace that 120's files import but take nothing from: declared so that the import resolves.
namespace Alnotor.IoC { }
