// Namespaces that 020's files import but take nothing from (the LINQ to SQL helpers they once
// held are in these files themselves): declared so that the imports resolve.
namespace Alnotor.Data.SqlPersistence { }
namespace Alnotor.Linq2Db { }
namespace System.Linq.Extensions { }
namespace System.Linq.Indexing { }
