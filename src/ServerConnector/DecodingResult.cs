using DralaDex.CDM;
using System;
using System.Globalization;
using System.Linq;

namespace DralaDex.ServerConnector
{
    /// <summary>
    /// The answer of the decoding server: its response type, the decoded product and the texts that
    /// the result page shows.
    /// </summary>
    public class DecodingResult
    {
        private TypeResponse typeResponse;
        private CdmDecoded cdmDecoded;

        private string productInfoStringAndroid;
        private string productInfoStringiOS;
        private string producerInfoString;
        private string websiteString;

        public TypeResponse getTypeResponse() { return typeResponse; }
        public void setTypeResponse(TypeResponse typeResponse) { this.typeResponse = typeResponse; }

        public CdmDecoded getCdmDecoded() { return cdmDecoded; }
        public void setCdmDecoded(CdmDecoded cdmDecoded) { this.cdmDecoded = cdmDecoded; }

        public string getProductInfoStringAndroid() { return productInfoStringAndroid; }
        public string getProductInfoStringiOS() { return productInfoStringiOS; }
        public string getProducerInfoString() { return producerInfoString; }
        public string getWebsiteString() { return websiteString; }

        /// <summary>
        /// Builds the texts from the decoded product in the phone's language: a "Label: value" line
        /// each, "-Label: value" on iOS. The product lines break with &lt;br&gt;, since the product
        /// label shows Html.
        /// </summary>
        public void generateStrings()
        {
            bool italian = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "it";
            string Line(string labelIt, string labelEn, object value) => (italian ? labelIt : labelEn) + ": " + value;

            string[] product =
            {
                Line("Nome", "Name", cdmDecoded.getProductName()),
                Line("Categoria", "Category", cdmDecoded.getProductCategory()),
                Line("Descrizione", "Description", cdmDecoded.getProductDescription()),
                Line("Prezzo", "Price", cdmDecoded.getProductPrice())
            };
            productInfoStringAndroid = string.Join("<br>", product);
            productInfoStringiOS = string.Join("<br>", product.Select(line => "-" + line));

            producerInfoString = string.Join(Environment.NewLine,
                Line("Nome", "Name", cdmDecoded.getMakerName()),
                Line("Descrizione", "Description", cdmDecoded.getMakerDescription()),
                Line("Indirizzo", "Address", cdmDecoded.getMakerAddress()),
                Line("Città", "City", cdmDecoded.getMakerCity()),
                Line("CAP", "Zip code", cdmDecoded.getMakerZipCode()));

            websiteString = italian ? "Sito web: " : "Website: ";
        }
    }
}
