// Stand-in for SimpleJson's JsonObject (SimpleJson is not served on NuGet): a plain string-to-object
// dictionary that takes collection initialisers. Reading and writing JSON is left to Newtonsoft.Json.
using System.Collections.Generic;

namespace SimpleJson
{
    public class JsonObject : Dictionary<string, object>
    {
    }
}
