namespace Alnotor.Reflect
{
}
