namespace Alnotor.DataCollection {
}
