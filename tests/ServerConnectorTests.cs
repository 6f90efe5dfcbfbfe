/*
 * Checks that MatrixJsonConverter adds a leading "Keys" array naming the properties only for the
 * types it was given, and that DecodingResult.generateStrings turns a CdmDecoded into product,
 * producer and website text in the current culture, in English and Italian.
 */
using System.Globalization;
using DralaDex.CDM;
using DralaDex.ServerConnector;
using Newtonsoft.Json;
using Xunit;

namespace DralaDex.Tests
{
    public class ServerConnectorTests
    {
        [Fact]
        public void MatrixJsonConverterPutsKeysBeforeTheListedTypesOnly()
        {
            // DecodeData is the only type this converter rewrites.
            var converter = new MatrixJsonConverter(typeof(DecodeData));

            // Keys lists the property names in the order they are then written, and null
            // properties are still written.
            Assert.Equal("{\"Keys\":[\"ColorMatrix\",\"Language\"],\"ColorMatrix\":null,\"Language\":true}",
                JsonConvert.SerializeObject(new DecodeData { Language = true }, converter));
            // Any type not given to the converter is serialized as plain JSON with no Keys entry.
            Assert.Equal("{\"A\":1}", JsonConvert.SerializeObject(new { A = 1 }, converter));
        }

        [Theory]
        [InlineData("en-US", "Name: Oil<br>Category: Food<br>Description: Good<br>Price: 2.5",
            "Name: Acme\nDescription: Mill\nAddress: Via Roma 1\nCity: Siena\nZip code: 53100", "Website: ")]
        [InlineData("it-IT", "Nome: Oil<br>Categoria: Food<br>Descrizione: Good<br>Prezzo: 2,5",
            "Nome: Acme\nDescrizione: Mill\nIndirizzo: Via Roma 1\nCittà: Siena\nCAP: 53100", "Sito web: ")]
        public void DecodingResultWritesTheProductAndMakerInThePhonesLanguage(string culture, string product, string producer, string website)
        {
            // Both cultures are set: UI culture picks the labels, CurrentCulture formats the
            // price, so 2.5 reads "2,5" in Italian.
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(culture);
            var cdm = new CdmDecoded();
            cdm.setProductName("Oil");
            cdm.setProductCategory("Food");
            cdm.setProductDescription("Good");
            cdm.setProductPrice(2.5f);
            cdm.setMakerName("Acme");
            cdm.setMakerDescription("Mill");
            cdm.setMakerAddress("Via Roma 1");
            cdm.setMakerCity("Siena");
            cdm.setMakerZipCode("53100");
            var result = new DecodingResult();
            result.setCdmDecoded(cdm);

            // Must run before any getter; the getters return the strings built here.
            result.generateStrings();

            Assert.Equal(product, result.getProductInfoStringAndroid());
            // The iOS form is the Android form with "-" before every line, e.g. "-Name:
            // Oil<br>-Category: Food...".
            Assert.Equal("-" + product.Replace("<br>", "<br>-"), result.getProductInfoStringiOS());
            Assert.Equal(producer, result.getProducerInfoString());
            // No website was set, so only the label and its trailing space remain.
            Assert.Equal(website, result.getWebsiteString());
        }
    }
}
