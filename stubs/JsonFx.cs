// Stand-in for JsonFx, which no registry serves: only named by the scripts' usings.
namespace JsonFx.Json { }
