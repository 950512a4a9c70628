/*
 * Turns a print-result XML document into string values and holds lookup tables of display names
 * for mail classes and mailpiece types. PrintResultMapping is one shared object, built once, whose
 * two dictionaries map lowercase keys to display text. PrintResultXml wraps a BoingDocument and
 * reads each value when asked through GetNodeValue, which looks up a path under Print/Item, logs
 * the path and its text, and returns null when no node comes back. Nothing is cached, so every
 * property read queries the document again. GetMailClassMailpiece folds the mailpiece into the
 * mail class for international items, giving the same form as the international keys in
 * MailClassResultMap.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace TalveVo
{
   public sealed class PrintResultMapping
   {
      /// <summary>
      /// Created by the static initializer the first time the type is used; Instance hands out this
      /// one object to every caller.
      /// </summary>
      private static PrintResultMapping instance = new PrintResultMapping();

      /// <summary>
      /// Keys are lowercase and the default Dictionary comparer is case-sensitive, so looking up
      /// "Priority" misses the "priority" entry.
      /// </summary>
      private Dictionary<string, string> mailClassResultMap;
      private Dictionary<string, string> mailpieceResultMap;

      public static PrintResultMapping Instance
      {
         get { return instance; }
      }

      /// <summary>
      /// Private, so Instance is the only way to reach the maps. The fields are null on a new
      /// object, so both blocks below run and fill the tables.
      /// </summary>
      private PrintResultMapping()
      {
         if (mailClassResultMap == null)
         {
            mailClassResultMap = new Dictionary<string, string>();
            // Add throws ArgumentException on a repeated key, so adding an entry whose key already
            // exists makes this constructor fail, and with it the static initializer.
            mailClassResultMap.Add("first class", "First-Class Mail");
            mailClassResultMap.Add("priority", "Priority Mail");
            mailClassResultMap.Add("express", "Express Mail");
            mailClassResultMap.Add("parcel post", "Parcel Post");
            mailClassResultMap.Add("media mail", "Media Mail");
            mailClassResultMap.Add("bound printed matter", "Bound Printed Matter");
            // International keys are a mail class, a hyphen and a mailpiece, the combined form
            // GetMailClassMailpiece builds; the "unknown" suffix matches the "unknown" mailpiece
            // key.
            mailClassResultMap.Add("first class international flat-unknown", "First Class Mail International Flat");
            mailClassResultMap.Add("first class international parcel-unknown", "First Class Mail International Parcel");
            mailClassResultMap.Add("international express-unknown", "Express Mail International");
            mailClassResultMap.Add("international express-flat rate envelope", "Express Mail International Flat Rate Envelope");
            mailClassResultMap.Add("international priority-unknown", "Priority Mail International");
            mailClassResultMap.Add("international priority-flat rate envelope", "Priority Mail International Flat Rate Envelope");
            mailClassResultMap.Add("international priority-medium flat rate priority box", "Priority Mail International Medium Flat Rate Box");
            mailClassResultMap.Add("international priority-large flat rate priority box", "Priority Mail International Large Flat Rate Box");
            mailClassResultMap.Add("international priority-small flat rate priority box", "Priority Mail International Small Flat Rate Box");
         }
         if (mailpieceResultMap == null)
         {
            mailpieceResultMap = new Dictionary<string, string>();
            mailpieceResultMap.Add("unknown", "Unknown");
            mailpieceResultMap.Add("non-standard envelope", "Large Envelopes & Flats");
            mailpieceResultMap.Add("thick envelope", "Thick Envelopes (over 3/4 inches)");
            mailpieceResultMap.Add("flat rate envelope", "USPS Flat Rate Envelopes");
            mailpieceResultMap.Add("package", "Packages");
            mailpieceResultMap.Add("large package", "Large Packages");
            mailpieceResultMap.Add("oversized package", "Oversized Packages");
            mailpieceResultMap.Add("medium flat rate priority box", "USPS Medium Flat Rate Priority Mail Box");
            mailpieceResultMap.Add("large flat rate priority box", "USPS Large Flat Rate Priority Mail Box");
            mailpieceResultMap.Add("small flat rate priority box", "USPS Small Flat Rate Priority Mail Box");
            mailpieceResultMap.Add("flat rate priority padded envelope", "USPS Flat Rate Priority Mail Padded Envelope");
            mailpieceResultMap.Add("regional rate priority box a", "Priority Mail Regional Rate Box A");
            mailpieceResultMap.Add("regional rate priority box b", "Priority Mail Regional Rate Box B");
         }
      }

      /// <summary>
      /// Returns the shared dictionary itself, not a copy, so a change made by one caller is seen
      /// by all others.
      /// </summary>
      public Dictionary<string, string> MailClassResultMap
      {
         get
         {
            return mailClassResultMap;
         }
      }

      public Dictionary<string, string> MailpieceResultMap
      {
         get
         {
            return mailpieceResultMap;
         }
      }
}

   public class PrintResultXml
   {
      private BoingDocument bp;

      public PrintResultXml(BoingDocument doc)
      {
         bp = doc;
      }

      /// <summary>
      /// Does not log, so callers use it to test whether a node exists without writing to the log.
      /// </summary>
      private XmlNode GetNode(string xpath)
      {
         return bp.GetPathNode(xpath);
      }

      /// <summary>
      /// Null means no node was found; an empty element yields an empty string, so callers can tell
      /// the two cases apart.
      /// </summary>
      private string GetNodeValue(string path)
      {
         XmlNode node = GetNode(path);
         if(node != null)
         {
            SmuiApi.LogMessage(string.Format("{0} = {1}", path, node.InnerText));
            return node.InnerText;
         }
         return null;
      }

      /// <summary>
      /// Both values come back null when their nodes are missing; the international rewrite below
      /// runs only when a mail class was found.
      /// </summary>
      public void GetMailClassMailpiece(out string mailclass, out string mailpiece)
      {
         mailclass = GetNodeValue("Print/Item/MailClass");
         mailpiece = GetNodeValue("Print/Item/Mailpiece");
         if (mailclass != null)
         {
            // IndexOf(string) is case-sensitive, so "International" would not match. Example:
            // class "international priority" and piece "flat rate envelope" become "international
            // priority-flat rate envelope" with an empty mailpiece.
            if (mailclass.IndexOf("international") >= 0)
            {
               // A null mailpiece concatenates as empty, giving a value such as "international
               // express-".
               mailclass = mailclass + "-" + mailpiece;
               mailpiece = string.Empty;
            }
         }
      }

      public string TrackingNumber
      {
         get
         {
            return GetNodeValue("Print/Item/TrackingNumber");
         }
      }

      public string MailDate
      {
         get
         {
            // The fallback runs only when the MailingDate node is missing; an empty MailingDate is
            // returned as an empty string.
            string value = GetNodeValue("Print/Item/MailingDate");
            if(value == null)
            {
               value = GetNodeValue("Print/Item/ActualMailingDate");
            }
            return value;
         }
      }

      public string PrintDate
      {
         get
         {
            return GetNodeValue("Print/Item/PrintDateTime");
         }
      }


      public string PostageAmount
      {
           get
           {
               return GetNodeValue("Print/Item/PostageCost/Total");
           }
      }

      public string CostCode
      {
          get
          {
              return GetNodeValue("Print/Item/RefCode");
          }
      }

      /// <summary>
      /// USPSInsurance comes first; DALTEDORInsurance is read only when it is absent.
      /// </summary>
      public string InsuredValue
      {
          get
          {
              string value;
              string path1 = "Print/Item/Services/USPSInsurance";
              string path2 = "Print/Item/Services/DALTEDORInsurance";
              // Presence decides the order, so an existing but empty USPSInsurance node wins over
              // DALTEDORInsurance and yields an empty string.
              if (GetNode(path1) != null)
              {
                  value = GetNodeValue(path1);
              }
              else if (GetNode(path2) != null)
              {
                  value = GetNodeValue(path2);
              }
              else
              {
                  value = null;
              }
              return value;
          }
      }

      /// <summary>
      /// Same precedence as InsuredValue, but the fee nodes sit under PostageCost and DALTEDORCost.
      /// InnerText is read directly, so these reads are not logged.
      /// </summary>
      public string InsuranceFee
      {
          get
          {
              string value;
              string path1 = "Print/Item/PostageCost/Services/USPSInsurance";
              string path2 = "Print/Item/DALTEDORCost/DALTEDORInsurance";
              if (GetNode(path1) != null)
              {
                  value = GetNode(path1).InnerText;
              }
              else if (GetNode(path2) != null)
              {
                  value = GetNode(path2).InnerText;
              }
              else
              {
                  value = null;
              }
              return value;
          }
      }

      public string Status
      {
          get
          {
              return GetNodeValue("Print/Item/PrintResult");
          }
      }

      public string WeightOz
      {
          get
          {
              return GetNodeValue("Print/Item/WeightOz");
          }
      }

      /// <summary>
      /// Missing parts become empty strings and Trim drops the spare space, so a last name "Lee"
      /// alone gives "Lee", and no name at all gives an empty string rather than null.
      /// </summary>
      public string RecipientFullName
      {
          get
          {
              string first;
              string path1 = "Print/Item/Recipient/AddressFields/FirstName";
              if (GetNode(path1) != null)
              {
                  first = GetNodeValue(path1);
              }
              else
              {
                  first = string.Empty;
              }

              string last;
              string path2 = "Print/Item/Recipient/AddressFields/LastName";
              if (GetNode(path2) != null)
              {
                  last = GetNodeValue(path2);
              }
              else
              {
                  last = string.Empty;
              }
              return (first + " " + last).Trim();
          }
      }

      public string RecipientFirstName
      {
          get
          {
              return GetNodeValue("Print/Item/Recipient/AddressFields/FirstName");
          }
      }

      public string RecipientLastName
      {
          get
          {
              return GetNodeValue("Print/Item/Recipient/AddressFields/LastName");
          }
      }

      public string RecipientCompany
      {
          get
          {
              return GetNodeValue("Print/Item/Recipient/AddressFields/Company");
          }
      }

      /// <summary>
      /// Builds the address lines in this order: Title, Department, then the multiline address
      /// lines. Example: lines "12 Main St\nApt 4", department "Sales" and title "Dr" give ["Dr",
      /// "Sales", "12 Main St", "Apt 4"]. Empty or missing fields are skipped.
      /// </summary>
      private List<string> AssembleAddressLines()
      {
          string value;
          List<string> lines = new List<string>();

          value = GetNodeValue("Print/Item/Recipient/AddressFields/MultilineAddress");
          if (!string.IsNullOrEmpty(value))
          {
              // Splitting on '\n' alone leaves a trailing '\r' on lines that used CRLF endings.
              lines.AddRange(value.Split('\n'));
          }

          value = GetNodeValue("Print/Item/Recipient/AddressFields/Department");
          if (!string.IsNullOrEmpty(value))
          {
              // Inserted at index 0 before Title is, so Title ends up first and Department second.
              lines.Insert(0, value);
          }

          value = GetNodeValue("Print/Item/Recipient/AddressFields/Title");
          if (!string.IsNullOrEmpty(value))
          {
              lines.Insert(0, value);
          }
          return lines;
      }

      /// <summary>
      /// Every read rebuilds the list and repeats the node lookups and logging. It takes the
      /// second-to-last line and leaves the last one to RecipientAddress2, so the example above
      /// gives "12 Main St".
      /// </summary>
      public string RecipientAddress1
      {
          get
          {
              string value = null;
              List<string> lines = AssembleAddressLines();
              switch(lines.Count)
              {
                  case 0:
                      break;
                  // A single line is the whole address, so it is returned here and
                  // RecipientAddress2 stays null.
                  case 1:
                      value = lines[0];
                      break;
                  default:
                      value = lines[lines.Count - 2];
                      break;
              }
              return value;
          }
      }

      public string RecipientAddress2
      {
          get
          {
              string value = null;
              List<string> lines = AssembleAddressLines();
              // Needs at least two lines; otherwise the only line is already returned by
              // RecipientAddress1.
              if (lines.Count > 1)
              {
                  value = lines[lines.Count - 1];
              }
              return value;
          }
      }

      public string RecipientCity
      {
          get
          {
              return GetNodeValue("Print/Item/Recipient/AddressFields/City");
          }
      }

      public string RecipientState
      {
          get
          {
              return GetNodeValue("Print/Item/Recipient/AddressFields/State");
          }
      }

      public string RecipientZip
      {
          get
          {
              return GetNodeValue("Print/Item/Recipient/AddressFields/ZIP");
          }
      }

      public string RecipientCountry
      {
          get
          {
              return GetNodeValue("Print/Item/Recipient/AddressFields/Country");
          }
      }

      public string RecipientEmail
      {
          get
          {
             return GetNodeValue("Print/Item/Recipient/AddressFields/OrderedEmailAddresses/Address");
          }
      }

      public string RecipientPhone
      {
          get
          {
              return GetNodeValue("Print/Item/Recipient/AddressFields/OrderedPhoneNumbers/Number");
          }
      }

      public string TransactionId
      {
          get
          {
              return GetNodeValue("Print/Item/PrintID");
          }
      }
   }
}
