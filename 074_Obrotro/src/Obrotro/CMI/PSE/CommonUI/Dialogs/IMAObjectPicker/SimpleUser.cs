/*
 * Holds a detached snapshot of an account or group: authority type and name, account type, account
 * name and user id, copied from one of several IMA or wrapper sources. Four of the five properties
 * mark the object dirty when set, so each non-default constructor leaves it dirty. The exception
 * is the copy constructor used by Clone, which restores the source's flag last. Equality ignores
 * account type and user id and treats MetaFrame and MetaFrameResource authorities as alike, and
 * GetHashCode uses the same two names. ReadXml and WriteXml carry the five values as child
 * elements.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Interfaces;

using MetaFrameCOM;
using Obrotro.MfcomClient.WrapperTypes;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker
{
   /// <summary>
   /// Represents an account or user group as retrieved from IMA.  It does not maintain
   /// an open connection to IMA like the UserAccount class does.
   /// </summary>
   public class SimpleUser : System.ICloneable, IDirtyable, IXmlSerializable
   {
      private MFAccountAuthorityType m_aaType;
      private string m_aaName;
      private MetaFrameAccountType m_accountType;
      private string m_accountName;
      private string m_userId;
      private DirtyableState m_dirtyState;

      /// <summary>
      /// Default constructor for XmlSerialization
      /// </summary>
      public SimpleUser()
      {
      }

      /// <summary>
      /// Goes through UserAccount.FromIdentity and then the UserAccount constructor below, so the
      /// values come from the resulting UserAccount.
      /// </summary>
      public SimpleUser(IIdentity identity)
         : this(UserAccount.FromIdentity(identity))
      {
      }

      public SimpleUser(Account account)
      {
         if (account == null)
         {
            throw new ArgumentNullException("account");
         }

         MfAAType = account.AA.MfcomType;
         AAName = account.AA.Name;
         MfAccountType = account.MfcomType;
         AccountName = account.Name;
         UserId = account.UserId;
      }

      internal SimpleUser(UserAccount ua)
      {
         // Runs before any value is read, so the assignments below see the account after
         // UseFullName.
         ua.UseFullName();

         MfAAType = ua.MfAAType;
         AAName = ua.AAName;
         MfAccountType = ua.MfAcctType;
         AccountName = ua.UnlocalizedAccountName;
         UserId = ua.UserId;
      }

      internal SimpleUser(IMetaFrameMyAccount2 account)
      {
         MfAAType = account.AAType;
         AAName = account.AAName;
         MfAccountType = account.AccountType;
         AccountName = account.AccountName;
         UserId = (string)account.UserID;
      }

      internal SimpleUser(IMetaFrameCredential account)
      {
         MfAAType = account.AAType;
         AAName = account.AAName;
         MfAccountType = account.UserType;
         AccountName = account.UserName;
         UserId = null;
      }

      internal SimpleUser(IMetaFrameAdministrator4 admin)
      {
         MfAAType = admin.AAType;
         AAName = admin.AAName;
         MfAccountType = admin.AccountType;
         AccountName = admin.AccountName;
         UserId = null;
      }

      private SimpleUser(SimpleUser account)
      {
         MfAAType = account.MfAAType;
         AAName = account.AAName;
         MfAccountType = account.MfAccountType;
         AccountName = account.AccountName;
         // Copied after the four dirty-marking setters, so the copy keeps the source's dirty state
         // instead of always ending up dirty. UserId never touches the flag, so setting it
         // afterwards is harmless.
         this.IsDirty = account.IsDirty;
         UserId = account.UserId;
      }

      [System.CLSCompliant(false)]
      public MFAccountAuthorityType MfAAType
      {
         get { return m_aaType; }
         set
         {
            m_aaType = value;
            this.IsDirty = true;
         }
      }

      public string AAName
      {
         get { return m_aaName; }
         set
         {
            m_aaName = value;
            this.IsDirty = true;
         }
      }

      [System.CLSCompliant(false)]
      public MetaFrameAccountType MfAccountType
      {
         get { return m_accountType; }
         set
         {
            m_accountType = value;
            this.IsDirty = true;
         }
      }

      public string AccountName
      {
         get { return m_accountName; }
         set
         {
            m_accountName = value;
            this.IsDirty = true;
         }
      }

      public string UserId
      {
         get { return m_userId; }
         // Unlike the other four properties, setting UserId does not mark the object dirty.
         set { m_userId = value; }
      }

      /// <summary>
      /// Check for value-wise equality between two SimpleUsers.
      /// </summary>
      public bool IsEquivalent(SimpleUser otherUser)
      {
         if (otherUser == null)
         {
            throw new ArgumentNullException("otherUser");
         }

         // Names compare ordinally ignoring case, so "DOM"/"bob" matches "dom"/"BOB". Account type
         // and UserId are not compared.
         if (String.Equals(this.AAName, otherUser.AAName, StringComparison.OrdinalIgnoreCase) &&
             String.Equals(this.AccountName, otherUser.AccountName, StringComparison.OrdinalIgnoreCase))
         {
            // ignore resource accounts in comparison - the case when they
            // need to differ is when you are pasting the user, in which case you're
            // changing the accounts anyway.
            //
            if (this.MfAAType == otherUser.MfAAType ||
               (this.MfAAType == MFAccountAuthorityType.MetaFrameResource &&
                otherUser.MfAAType == MFAccountAuthorityType.MetaFrame) ||
               (this.MfAAType == MFAccountAuthorityType.MetaFrame &&
                otherUser.MfAAType == MFAccountAuthorityType.MetaFrameResource))
            {
               // Reached when the authority types match, or when one is MetaFrame and the other
               // MetaFrameResource. For example, MetaFrame against MetaFrameResource with matching
               // names returns true.
               return true;
            }
         }

         return false;
      }

      /// <summary>
      /// Value-wise equality, overrides Object.Equals
      /// </summary>
      public override bool Equals(object obj)
      {
         // Returns false for null or for any object that is not a SimpleUser, so IsEquivalent's
         // null check is never hit from here.
         SimpleUser su = obj as SimpleUser;

         if (su == null)
         {
            return false;
         }
         else
         {
            return IsEquivalent(su);
         }
      }

      public override int GetHashCode()
      {
         // Hashes only the two names that IsEquivalent compares case-insensitively. Users that
         // Equals treats as equal therefore get equal hashes whatever their authority types.
         return StringComparer.OrdinalIgnoreCase.GetHashCode(AAName + "\\" + AccountName);
      }

      /// <summary>
      /// Value-wise equality, enabled SimpleUserCollection.Find to work properly.
      /// </summary>
      public static bool operator ==(SimpleUser left, SimpleUser right)
      {
         // Covers both sides being null as well as both being the same instance.
         if (Object.ReferenceEquals(left, right))
         {
            return true;
         }

         // Casting to object compares references and avoids calling this operator recursively.
         if (((object)left == null) || ((object)right == null))
         {
            return false;
         }

         return left.Equals(right);
      }

      public static bool operator !=(SimpleUser left, SimpleUser right)
      {
         return !(left == right);
      }

      #region ICloneable

      public object Clone()
      {
         // Uses the private copy constructor, so the clone has the same five values and the same
         // dirty state.
         return new SimpleUser(this);
      }

      #endregion

      #region IDirtyable Members

      [XmlIgnore]
      public bool IsDirty
      {
         // Any DirtyState other than Dirty reads as not dirty.
         get { return this.DirtyState == DirtyableState.Dirty; }
         set
         {
            this.DirtyState = value ? DirtyableState.Dirty : DirtyableState.Clean;
         }
      }

      [XmlIgnore]
      public DirtyableState DirtyState
      {
         get { return m_dirtyState; }
         set { m_dirtyState = value; }
      }

      #endregion

      #region IXmlSerializable Members

      /// <summary>
      /// This method MUST consume the complete XML user tag and all inner
      /// tags.
      /// </summary>
      public void ReadXml(XmlReader reader)
      {
         if (reader == null)
         {
            throw new ArgumentNullException("reader");
         }

         // Expects an element named SimpleUser that holds MfAAType, AAName, MfAccountType,
         // AccountName and UserId in exactly this order. ReadStartElement throws XmlException on
         // any other name.
         reader.ReadStartElement(typeof(SimpleUser).Name);

         reader.ReadStartElement("MfAAType");
         // Enum.Parse takes the member name that WriteXml produced with ToString and throws
         // ArgumentException on unknown text.
         this.MfAAType = (MFAccountAuthorityType)Enum.Parse(
            typeof(MFAccountAuthorityType),
            reader.ReadString());
         reader.ReadEndElement();

         reader.ReadStartElement("AAName");
         this.AAName = reader.ReadString();
         reader.ReadEndElement();

         reader.ReadStartElement("MfAccountType");
         this.MfAccountType = (MetaFrameAccountType)Enum.Parse(
            typeof(MetaFrameAccountType),
            reader.ReadString());
         reader.ReadEndElement();

         reader.ReadStartElement("AccountName");
         this.AccountName = reader.ReadString();
         reader.ReadEndElement();

         reader.ReadStartElement("UserId");
         this.UserId = reader.ReadString();
         reader.ReadEndElement();

         // Consumes the closing SimpleUser tag. The property setters used above leave the object
         // marked dirty.
         reader.ReadEndElement();

         // A value starting with uppercase "0X" is kept as read. Anything else is treated as
         // Base64 of UTF-8 text and decoded, and Convert.FromBase64String throws FormatException
         // on text that is not valid Base64.
         if (!UserId.StartsWith("0X"))
         {
            UserId = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(UserId));
         }
      }

      /// <summary>
      /// This method should write only the SimpleUser XML tag and inner tags
      /// to the current XML tag level on the stream.
      /// </summary>
      public void WriteXml(XmlWriter writer)
      {
         if (writer == null)
         {
            throw new ArgumentNullException("writer");
         }

         // Writes only the five child elements, in the order ReadXml reads them. The enclosing
         // SimpleUser element is not written here.
         writer.WriteStartElement("MfAAType");
         writer.WriteString(this.MfAAType.ToString());
         writer.WriteEndElement();

         writer.WriteStartElement("AAName");
         writer.WriteString(this.AAName);
         writer.WriteEndElement();

         writer.WriteStartElement("MfAccountType");
         writer.WriteString(this.MfAccountType.ToString());
         writer.WriteEndElement();

         writer.WriteStartElement("AccountName");
         writer.WriteString(this.AccountName);
         writer.WriteEndElement();

         writer.WriteStartElement("UserId");
         // U+0007 cannot appear in XML 1.0 text, so an id containing it is written as Base64 of
         // its UTF-8 bytes. ReadXml decodes that text when it does not start with "0X".
         if (UserId != null && UserId.Contains(System.Char.ConvertFromUtf32(7)))
         {
            byte[] bytes = Encoding.UTF8.GetBytes(UserId);
            writer.WriteBase64(bytes,0,bytes.Length);
         }
         else
         {
            writer.WriteString(this.UserId);
         }
         writer.WriteEndElement();
         
      }

      public XmlSchema GetSchema()
      {
         // No schema is supplied.
         return null;
      }

      #endregion
   }
}
