/*
 * Sends a colour matrix to a decoding server and turns its JSON reply into a result for the main
 * page. GetDecodeDataAsync builds the request body with createJson, posts it and parses the reply.
 * On success, or on error code DEC003, it builds a CdmDecoded through createObj. After the
 * request, whatever its outcome, it stores the DecodingResult on the page and returns a short
 * status string. MatrixJsonConverter is a write-only Json.NET converter that adds a list of each
 * object's property names to its serialized form.
 */
using DralaDex.CDM;
using DralaDex.Views;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DralaDex.ServerConnector
{
    public class MatrixJsonConverter : JsonConverter
    {
        private readonly Type[] _types;

        public MatrixJsonConverter(params Type[] types)
        {
            _types = types;
        }

        /// <summary>
        /// An object gets an extra first property Keys listing its own property names, so
        /// {"A":1,"B":2} becomes {"Keys":["A","B"],"A":1,"B":2}; arrays and primitive values are
        /// written unchanged.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            JToken t = JToken.FromObject(value);

            if (t.Type != JTokenType.Object)
            {
                t.WriteTo(writer);
            }
            else
            {
                var o = (JObject)t;
                IList<string> propertyNames = o.Properties().Select(p => p.Name).ToList();

                o.AddFirst(new JProperty("Keys", new JArray(propertyNames)));

                o.WriteTo(writer);
            }
        }


        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotImplementedException("Unnecessary because CanRead is false. The type will skip the converter.");
        }

        /// <summary>
        /// Returning false makes Json.NET deserialize these types normally, so ReadJson is never
        /// reached.
        /// </summary>
        public override bool CanRead
        {
            get { return false; }
        }

        /// <summary>
        /// Only the exact types passed to the constructor match; derived types are not converted.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return _types.Any(t => t == objectType);
        }
    }

    public class RestService
    {

        HttpClient _client;
       
        public RestService()
        {
            _client = new HttpClient();
        }

        /// <summary>
        /// Returns "" when decoded (including DEC003), "DEC000" to "DEC002" for those server codes,
        /// "DEC004" for a non-success HTTP status and "Unable to connect" for any exception inside
        /// the try. An unrecognised error_code returns "" without setting a type response.
        /// </summary>
        public async Task<string> GetDecodeDataAsync(string uri, int[][] colors, MainPage mainPage)
        {

            string strReturn = "";

            DecodingResult results = new DecodingResult();

            DecodeData decodeData = new DecodeData();

            decodeData.ColorMatrix = new IntMatrix(colors);

            decodeData.Language = true;

            // The body comes from createJson, whose language flag is taken from the UI culture
            // rather than from decodeData.Language.
            string jsonDecData = createJson(decodeData.Language, decodeData.ColorMatrix);

            CdmDecoded cdmDecoded = null;

            JsonConvert.SerializeObject(decodeData);

            var content = new StringContent(jsonDecData, Encoding.UTF8, "application/json");


            try
            {
                HttpResponseMessage response = await _client.PostAsync(uri, content);
                if (response.IsSuccessStatusCode)
                {                  
                    var responseString = await response.Content.ReadAsStringAsync();
                    JObject decResult = JObject.Parse(responseString);

                    string result;

                    // The explicit bool cast throws if "success" is missing, which lands in the
                    // catch below as a client error.
                    if ((bool)decResult.GetValue("success"))
                    {
                        result = (string)decResult.GetValue("cdm");
                        cdmDecoded = createObj(result);
                        results.setTypeResponse(TypeResponse.DECODED);
                        results.setCdmDecoded(cdmDecoded);
                    }
                    else
                    {
                        switch ((string)decResult.GetValue("error_code"))
                        {
                            case "DEC000":
                                results.setTypeResponse(TypeResponse.DEC000);
                                strReturn = "DEC000";
                                break;
                            case "DEC001":
                                results.setTypeResponse(TypeResponse.DEC001);
                                strReturn = "DEC001";
                                break;
                            case "DEC002":
                                results.setTypeResponse(TypeResponse.DEC002);
                                strReturn = "DEC002";
                                break;
                            case "DEC003":
                                // DEC003 is handled like success: the cdm payload is parsed and
                                // the result marked DECODED.
                                result = (string)decResult.GetValue("cdm");
                                cdmDecoded = createObj(result);
                                results.setTypeResponse(TypeResponse.DECODED);
                                results.setCdmDecoded(cdmDecoded);
                                strReturn = "";
                                break;
                        } 
                    }
                }
                else
                {
                    // The type response is left unset here; only an alert is shown through the
                    // IMessage dependency service.
                    strReturn = "DEC004";
                    DependencyService.Get<IMessage>().ShortAlert("Server Error");
                }
            }
            catch (Exception)
            {
                // Network failures, malformed JSON and missing fields in createObj all end up here
                // as CLIENT_ERROR.
                strReturn = "Unable to connect";

                results.setTypeResponse(TypeResponse.CLIENT_ERROR);
            }

            // Assigned after every handled outcome, so the page also receives results for
            // failures.
            mainPage.decodingResult = results;

            return strReturn;
        }


        /// <summary>
        /// The cdm value is itself a JSON string and is parsed a second time. The string casts
        /// yield null for absent fields, but the bool, float and int casts throw if their field is
        /// missing.
        /// </summary>
        private CdmDecoded createObj(string cdmDecodedString)
        {
            CdmDecoded cdmDecoded = new CdmDecoded();
            JObject objDecoded = JsonConvert.DeserializeObject<JObject>(cdmDecodedString);

            cdmDecoded.setDecodingResult((string)objDecoded.GetValue("decodingResult"));
            cdmDecoded.setDemoVersion((bool)objDecoded.GetValue("demoVersion"));
            cdmDecoded.setMakerAddress((string)objDecoded.GetValue("makerAddress"));
            cdmDecoded.setMakerCity((string)objDecoded.GetValue("makerCity"));
            cdmDecoded.setMakerDescription((string)objDecoded.GetValue("makerDescription"));
            cdmDecoded.setMakerName((string)objDecoded.GetValue("makerName"));
            cdmDecoded.setMakerWebSite((string)objDecoded.GetValue("makerWebSite"));
            cdmDecoded.setMakerZipCode((string)objDecoded.GetValue("makerZipCode"));
            cdmDecoded.setProductCategory((string)objDecoded.GetValue("productCategory"));
            cdmDecoded.setProductDescription((string)objDecoded.GetValue("productDescription"));
            cdmDecoded.setProductName((string)objDecoded.GetValue("productName"));
            cdmDecoded.setProductPrice((float)objDecoded.GetValue("productPrice"));
            cdmDecoded.setProductCode((string)objDecoded.GetValue("productCode"));
            cdmDecoded.setMakerId((int)objDecoded.GetValue("makerId"));
            cdmDecoded.setMakerMail((string)objDecoded.GetValue("makerMail"));

            return cdmDecoded;
        }


        /// <summary>
        /// Builds the body by hand, with the matrix sent as a string of escaped JSON:
        /// {"language_ita":true,"IntMatrix":"{\"matrix\":[[..],..]}"}. language_ita is true only
        /// when the UI culture's two-letter code is "it".
        /// </summary>
        private string createJson(bool language, IntMatrix colorMatrix)
        {
            int[][] m = colorMatrix.getMatrix();
            //language:true if ita, false if eng
            string jsonReq = "";
            bool lang = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("it");
            jsonReq += "{\"language_ita\":" + (lang ? "true" : "false") + ",\"IntMatrix\":\"{\\\"matrix\\\":[";
            // Exactly 15 by 15 values are read; a smaller matrix throws IndexOutOfRangeException
            // before the try block in the caller, and any extra rows or columns are ignored.
            for (int i = 0; i < 15; i++)
            {
                //begin row
                jsonReq += "[";
                for (int j = 0; j < 15; j++)
                {
                    jsonReq += m[i][j].ToString();
                    // Commas go between values only, so none follows index 14.
                    if (j < 14)
                        jsonReq += ",";
                }
                //end row
                jsonReq += "]";
                if (i < 14)
                    jsonReq += ",";
            }

            jsonReq += "]}\"}";
            return jsonReq;
        }
    }
}
