/*
 * Keeps an XML file of NewAuto elements under the root element in step with an Autoparking list.
 * Each element carries a Guid id attribute and the child elements Marka, Color, Number, Year and
 * Regisrty as text. Every method takes the file path as an argument and does nothing if the file
 * is missing. Otherwise it loads the whole document, changes it, and saves it back. The two
 * loaders turn elements into Auto objects and append them to the list. Delete and edit find
 * elements by plate and make the same change to the listed cars.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;

namespace C_Sharp_Exam
{
    class XMLWorking
    {
        private string path;

        public XMLWorking(string filePath)
        {
            this.path = filePath;
        }
        public void AddAutoInXML(Auto auto, string fl)
        {
            try
            {
                // If the file does not exist, nothing is written and auto.ID stays unset, although
                // the caller still lists the car.
                FileInfo f1 = new FileInfo(fl);
                if (f1.Exists)
                {
                    XmlDocument xDoc = new XmlDocument();
                    // With a null resolver, Load does not fetch external DTDs or entities
                    // referenced by the file.
                    xDoc.XmlResolver = null;
                    xDoc.Load(fl);
                    XmlElement AutoElem = xDoc.CreateElement("NewAuto");
                    XmlAttribute IDAuto = xDoc.CreateAttribute("id");
                    // One fresh Guid per call is copied both to the attribute and to the Auto,
                    // which ties the element to the in-memory car.
                    Guid id = Guid.NewGuid();
                    IDAuto.Value = id.ToString();
                    auto.ID = id;
                    AutoElem.Attributes.Append(IDAuto);
                    // The element is appended under the document element, so the file must already
                    // have a root, such as the one Parking's create option writes. Load throws on
                    // an empty or malformed file.
                    xDoc.DocumentElement.AppendChild(AutoElem);
                    XmlElement MarkaElem = xDoc.CreateElement("Marka");
                    MarkaElem.InnerText = auto.Marka;
                    AutoElem.AppendChild(MarkaElem);
                    // MarkaElem is reused for each child, which gives the written order Marka,
                    // Color, Number, Year, Regisrty.
                    MarkaElem = xDoc.CreateElement("Color");
                    MarkaElem.InnerText = auto.Color;
                    AutoElem.AppendChild(MarkaElem);
                    MarkaElem = xDoc.CreateElement("Number");
                    MarkaElem.InnerText = auto.Number;
                    AutoElem.AppendChild(MarkaElem);
                    MarkaElem = xDoc.CreateElement("Year");
                    MarkaElem.InnerText = auto.Year.ToString();
                    AutoElem.AppendChild(MarkaElem);
                    MarkaElem = xDoc.CreateElement("Regisrty");
                    // This short date string is read back by DateTime.Parse in the loaders, which
                    // also uses the current culture.
                    MarkaElem.InnerText = auto.Regisrty.ToShortDateString();
                    AutoElem.AppendChild(MarkaElem);
                    // Save rewrites the whole file.
                    xDoc.Save(fl);
                }
            }
            catch (Exception)
            {

                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
        }
        public void BuildAutofromXML(string fl, Autoparking autoparking)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(fl);

                if (fileInfo.Exists)
                {
                    XmlDocument xml = new XmlDocument();
                    xml.XmlResolver = null;
                    xml.Load(fl);
                    // GetElementsByTagName finds NewAuto elements at any depth, in document order.
                    XmlNodeList xmlNodeList = xml.GetElementsByTagName("NewAuto");
                    if (xmlNodeList.Count != 0)
                    {

                        foreach (XmlElement elementNode in xmlNodeList)
                        {
                            Auto auto = new Auto();
                            // Children are matched by name, so unknown ones are skipped and
                            // missing ones leave property defaults. A non-numeric Year throws from
                            // int.Parse.
                            foreach (XmlElement child in elementNode)
                            {
                                if (child.Name == "Marka")
                                    auto.Marka = child.InnerText;
                                else if (child.Name == "Color")
                                    auto.Color = child.InnerText;
                                else if (child.Name == "Number")
                                    auto.Number = child.InnerText;
                                else if (child.Name == "Year")
                                    auto.Year = int.Parse(child.InnerText);
                                else if (child.Name == "Regisrty")
                                    auto.Regisrty = DateTime.Parse(child.InnerText).Date;
                            }
                            // An element without an id attribute makes Attributes["id"] null, and
                            // this line then throws NullReferenceException. A malformed value
                            // throws FormatException from the Guid constructor.
                            auto.ID = new Guid(elementNode.Attributes["id"].Value);
                            // The car is appended without checking whether a car with the same id
                            // is already listed.
                            autoparking.listAdd(auto);
                        }
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        public void DeleteAutoByNumber(string number, string fl, Autoparking autoparking)
        {
            try
            {
                FileInfo f1 = new FileInfo(fl);
                if (f1.Exists)
                {
                    XmlDocument xml = new XmlDocument();
                    xml.XmlResolver = null;
                    xml.Load(fl);
                    XmlNodeList xmlNodeList = xml.GetElementsByTagName("NewAuto");
                    if (xmlNodeList.Count != 0)
                    {
                        // i counts the XML elements left and is used as a list index, so it matches
                        // only if the list was built in the same order as the file. The live element
                        // list is copied, as removing from it would end the enumeration.
                        int i = 0;
                        foreach (XmlElement elementNode in xmlNodeList.Cast<XmlElement>().ToList())
                        {
                            foreach (XmlElement child in elementNode)
                            {
                                if (child.Name == "Number")
                                {
                                    if (child.InnerText == number)
                                    {
                                        // The car's whole NewAuto element is removed.
                                        XmlNode xmlNode = elementNode.ParentNode;
                                        xmlNode.RemoveChild(elementNode);
                                        // The file is saved after each removal, before the list is
                                        // touched.
                                        xml.Save(fl);
                                        autoparking.DeleteAuto(i);
                                        // The next car now stands at this index; later elements
                                        // with the same plate are also removed.
                                        i--;
                                        // This leaves only the child loop, and the outer loop goes
                                        // on to the next element.
                                        break;
                                    }
                                }
                            }
                            // Trace: the file and the list both hold A, B, C and B matches at i =
                            // 1. DeleteAuto(1) removes B, i-- then this i++ give 1, and C now sits
                            // at list index 1.
                            i++;
                        }
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        public void EditAuto(string number, string fl, Autoparking autoparking, string color, int year)
        {
            try
            {
                FileInfo f1 = new FileInfo(fl);
                if (f1.Exists)
                {
                    XmlDocument xml = new XmlDocument();
                    xml.XmlResolver = null;
                    xml.Load(fl);
                    XmlNodeList xmlNodeList = xml.GetElementsByTagName("NewAuto");
                    if (xmlNodeList.Count != 0)
                    {

                        // Only text is changed, so iterating the live list directly does not alter
                        // it.
                        foreach (XmlElement elementNode in xmlNodeList)
                        {
                            foreach (XmlElement child in elementNode)
                            {
                                if (child.Name == "Number")
                                {
                                    if (child.InnerText == number)
                                    {
                                        // One date is taken once so that the file and the list get
                                        // the same value.
                                        DateTime dateTimeNow = DateTime.Now.Date;
                                        // This second pass runs over the same children because
                                        // Color comes before Number in the written order, so the
                                        // first pass has already gone past it.
                                        foreach (XmlElement xmlElement in elementNode)
                                        {
                                            if (xmlElement.Name == "Color")
                                                xmlElement.InnerText = color;
                                            else if (xmlElement.Name == "Year")
                                                xmlElement.InnerText = year.ToString();
                                            else if (xmlElement.Name == "Regisrty")
                                                xmlElement.InnerText = dateTimeNow.Date.ToShortDateString();
                                        }
                                        // This runs once per matching element, so duplicate plates
                                        // in the file update the list again with the same values.
                                        foreach (var item in autoparking.GetAutos())
                                        {
                                            // All cars in memory with this plate are updated, as
                                            // are all matching XML elements.
                                            if (item.Number == number)
                                            {
                                                item.Color = color;
                                                item.Year = year;
                                                item.Regisrty = dateTimeNow;
                                            }
                                        }
                                        xml.Save(fl);
                                        // Only the child loop ends, and later elements are still
                                        // checked.
                                        break;
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        public void BuildAutofromXMLwithRegistry(string fl, Autoparking autoparking,DateTime dateTime)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(fl);

                if (fileInfo.Exists)
                {
                    XmlDocument xml = new XmlDocument();
                    xml.XmlResolver = null;
                    xml.Load(fl);
                    XmlNodeList xmlNodeList = xml.GetElementsByTagName("NewAuto");
                    if (xmlNodeList.Count != 0)
                    {

                        foreach (XmlElement elementNode in xmlNodeList)
                        {
                            Auto auto = new Auto();
                            foreach (XmlElement child in elementNode)
                            {
                                if (child.Name == "Marka")
                                    auto.Marka = child.InnerText;
                                else if (child.Name == "Color")
                                    auto.Color = child.InnerText;
                                else if (child.Name == "Number")
                                    auto.Number = child.InnerText;
                                else if (child.Name == "Year")
                                    auto.Year = int.Parse(child.InnerText);
                                else if (child.Name == "Regisrty")
                                    auto.Regisrty = DateTime.Parse(child.InnerText).Date;
                            }
                            auto.ID = new Guid(elementNode.Attributes["id"].Value);
                            // Both sides become short date strings, so only the day matters. Cars
                            // from other days are read but discarded, and kept cars retain file
                            // order.
                            if(auto.Regisrty.Date.ToShortDateString() == dateTime.Date.ToShortDateString())
                            {
                                autoparking.listAdd(auto);
                            }

                        }
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
    }
}
