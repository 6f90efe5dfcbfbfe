/*
 * Carries one decoded product and its maker as plain get and set pairs with no checks.
 * DecodingResult.generateStrings reads the product and maker fields to build the result page's
 * texts. Until a setter runs, strings are null, demoVersion is false and the numbers are zero, so
 * generateStrings would print a bare label such as "Name: " for an unset string.
 */
namespace DralaDex.CDM
{
    /// <summary>
    /// The product and its maker, as the decoding server describes a decoded code.
    /// </summary>
    public class CdmDecoded
    {
        /// <summary>
        /// The decoding server stub sends the code here as 225 digits, one colour index a cell, row
        /// by row.
        /// </summary>
        private string decodingResult;
        /// <summary>
        /// True makes the result page show its demo-code title, as the tests check.
        /// </summary>
        private bool demoVersion;
        private string makerAddress;
        private string makerCity;
        private string makerDescription;
        private string makerName;
        private string makerWebSite;
        private string makerZipCode;
        private string productCategory;
        private string productDescription;
        private string productName;
        /// <summary>
        /// Joined into the product text by string concatenation, so it prints in the current
        /// culture's number format: 2.5 becomes "Price: 2.5" under en-US.
        /// </summary>
        private float productPrice;
        private string productCode;
        /// <summary>
        /// With productCode it names the product picture: the tests expect makerId 7 and code OIL01
        /// to give 7/OIL01.png under Constants.UrlImageProducts.
        /// </summary>
        private int makerId;
        private string makerMail;

        public void setDecodingResult(string decodingResult) { this.decodingResult = decodingResult; }

        public bool getDemoVersion() { return demoVersion; }
        public void setDemoVersion(bool demoVersion) { this.demoVersion = demoVersion; }

        public string getMakerAddress() { return makerAddress; }
        public void setMakerAddress(string makerAddress) { this.makerAddress = makerAddress; }

        public string getMakerCity() { return makerCity; }
        public void setMakerCity(string makerCity) { this.makerCity = makerCity; }

        public string getMakerDescription() { return makerDescription; }
        public void setMakerDescription(string makerDescription) { this.makerDescription = makerDescription; }

        public string getMakerName() { return makerName; }
        public void setMakerName(string makerName) { this.makerName = makerName; }

        public string getMakerWebSite() { return makerWebSite; }
        public void setMakerWebSite(string makerWebSite) { this.makerWebSite = makerWebSite; }

        public string getMakerZipCode() { return makerZipCode; }
        public void setMakerZipCode(string makerZipCode) { this.makerZipCode = makerZipCode; }

        public string getProductCategory() { return productCategory; }
        public void setProductCategory(string productCategory) { this.productCategory = productCategory; }

        public string getProductDescription() { return productDescription; }
        public void setProductDescription(string productDescription) { this.productDescription = productDescription; }

        public string getProductName() { return productName; }
        public void setProductName(string productName) { this.productName = productName; }

        public float getProductPrice() { return productPrice; }
        public void setProductPrice(float productPrice) { this.productPrice = productPrice; }

        public string getProductCode() { return productCode; }
        public void setProductCode(string productCode) { this.productCode = productCode; }

        public int getMakerId() { return makerId; }
        public void setMakerId(int makerId) { this.makerId = makerId; }

        public string getMakerMail() { return makerMail; }
        public void setMakerMail(string makerMail) { this.makerMail = makerMail; }
    }
}
