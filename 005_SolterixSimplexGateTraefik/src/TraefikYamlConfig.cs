/*
 * Serializes the configuration object by its runtime type, so derived-class properties are
 * included, and writes the YAML to a file.
 */
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace Solterix.SimplexGate.Traefik;

public class TraefikYamlConfig
{
   public string AsYaml()
   {
      // With camelCase keys and nulls omitted, unset optional properties never appear in the
      // output.
      var serializer = new SerializerBuilder()
         .WithNamingConvention(CamelCaseNamingConvention.Instance)
         .ConfigureDefaultValuesHandling(DefaultValuesHandling.OmitNull)
         .Build();

      return serializer.Serialize(this);
   }

   public async Task WriteToFile(string fileName)
   {
      var fileInfo = new FileInfo(fileName);
      // Parent directories are created first, so the write does not fail on a missing folder.
      fileInfo.Directory?.Create();

      await File.WriteAllTextAsync(fileName, AsYaml());
   }
}
