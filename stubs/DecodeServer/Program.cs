// Stand-in for the decoding server: it reads the colour matrix that the app posts, answers with the
// product registered for that code (products.json beside it), and serves the product pictures.
using Microsoft.Extensions.FileProviders;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

JArray products = JArray.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "products.json")));

WebApplication app = WebApplication.Create(args);

// The body is as the app writes it: {"language_ita":true,"IntMatrix":"{\"matrix\":[[...],...]}"}.
app.MapPost("/decode", async (HttpRequest request) =>
{
    JObject body = JObject.Parse(await new StreamReader(request.Body).ReadToEndAsync());
    string code = Code((JArray)JObject.Parse((string)body["IntMatrix"])["matrix"]);
    JObject product = products.Children<JObject>().FirstOrDefault(registered => string.Concat(registered["code"].Values<string>()) == code);
    JObject answer;
    if (product == null)
    {
        answer = new JObject { ["success"] = false, ["error_code"] = code == null ? "DEC001" : "DEC002" };
    }
    else
    {
        // A field given in both languages is answered in the one that the app asks for.
        string language = (bool)body["language_ita"] ? "it" : "en";
        JObject cdm = new JObject { ["decodingResult"] = code };
        foreach (JProperty field in product.Properties().Where(field => field.Name != "code"))
            cdm[field.Name] = field.Value.Type == JTokenType.Object ? field.Value[language] : field.Value;
        answer = new JObject { ["success"] = true, ["cdm"] = cdm.ToString(Formatting.None) };
    }
    return Results.Content(answer.ToString(Formatting.None), "application/json");
});

// GET and HEAD of /RALRIREX_file/image_products/{makerId}/{productCode}.png.
app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.Combine(AppContext.BaseDirectory, "image_products")),
    RequestPath = "/RALRIREX_file/image_products"
});

app.Run();

// The code as its 225 colour indexes, one digit each; null when the matrix is no readable 15 x 15
// code.
static string Code(JArray matrix)
{
    if (matrix.Count != 15 || matrix.Any(row => row.Count() != 15 || row.Any(cell => (int)cell < 0 || (int)cell > 5)))
        return null;
    return string.Concat(matrix.SelectMany(row => row.Values<int>()));
}
