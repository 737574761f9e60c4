/*
 * Identifies how to reach an instrument as a type tag ("serial" or "tcp") plus an address string.
 * Instances are built by the two factory methods and print as "type:address". AreEqual and
 * DeepClone work on the two strings, and serialization stores them under schema 1.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class InstrumentAddress : ICesModel<InstrumentAddress>, ISerializable
    {
        const int schema = 1;

        public string Address { get; set; }
        public string AddressType { get; set; }

        public InstrumentAddress()
        {
        }

        public static InstrumentAddress CreateSerialAddress(string portName)
        {
            return new InstrumentAddress() { AddressType = "serial", Address = portName };
        }

        public static InstrumentAddress CreateTcpAddress(string address)
        {
            // Only the word localhost, in any letter case, is replaced by the IPv4 loopback
            // address. A null address throws here because ToLower is called on it.
            if(address.ToLower().Equals("localhost")){
                address = "127.0.0.1";
            }
            return new InstrumentAddress() { AddressType = "tcp", Address = address };
        }


        public override string ToString()
        {
            return AddressType + ":" + Address;
        }

        #region CesClone ICesModel members

        public bool AreEqual(InstrumentAddress other)
        {
            // other must not be null. Comparison is ordinal and case-sensitive, so "COM1" and
            // "com1" differ.
            return (this.Address == other.Address && this.AddressType == other.AddressType);
        }

        public InstrumentAddress DeepClone()
        {
            return (InstrumentAddress)this.MemberwiseClone();
        }

        #endregion

        #region Seriazation
        protected InstrumentAddress(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");
            //read data from serialized object
            this.Address = info.GetString("Address");
            this.AddressType = info.GetString("AddressType");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Address", Address);
            info.AddValue("AddressType", AddressType);
        }
        #endregion
    }
}
