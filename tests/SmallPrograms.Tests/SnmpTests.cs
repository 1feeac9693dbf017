/*
 * Tests the SNMP library's BER encoding and decoding of packets, PDUs and typed values, its
 * refusal of unsupported or malformed input, and its UDP query and trap receipt on loopback.
 * Expected messages are built by hand from nested TLVs with T and B, so each test states the exact
 * bytes on the wire. Decode follows the library's receive path: TLV.createObject strips the outer
 * SEQUENCE and SNMPPacket.build parses its contents into version, community and PDU. The network
 * tests run a fake agent or sender on a second task and await it after the call under test, so its
 * failures surface in the test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Obrotro.SNMP.BasicTypes;
using Obrotro.SNMP.ComplexTypes;
using Obrotro.SNMP.SNMPCommon;
using Obrotro.SNMP.SNMPUtilities;
using Xunit;

namespace SmallPrograms.Tests
{
    public class SnmpTests
    {
        // A TLV with a short-form length, built by hand as an agent would send it.
        private static byte[] T(byte tag, params byte[][] parts)
        {
            byte[] value = parts.SelectMany(p => p).ToArray();
            // The length is written as one byte, so the contents must stay under 128 bytes; a
            // longer value would wrap and give a wrong length.
            return new[] { tag, (byte)value.Length }.Concat(value).ToArray();
        }

        private static byte[] B(params int[] bytes)
        {
            return bytes.Select(b => (byte)b).ToArray();
        }

        // What sendQuery and receiveTrap do with a datagram: drop the outer TLV, build the rest.
        private static SNMPPacket Decode(byte[] message)
        {
            int pos = 0;
            SNMPPacket packet = new SNMPPacket();
            // createObject reads the outer SEQUENCE and moves pos past it; build receives only its
            // contents.
            packet.build(TLV.createObject(message, ref pos).VALUE);
            return packet;
        }

        private static SNMPPacket GetRequest(int requestId, string oid)
        {
            VarBindList varBinds = new VarBindList();
            varBinds.addVarBind(oid);
            GetPDU pdu = new GetPDU();
            // The error status and error index are zero, as a request carries them.
            pdu.buildPDU(requestId, 0, 0, varBinds);
            SNMPPacket packet = new SNMPPacket();
            packet.buildPacket(snmpVersion.two, "public", pdu);
            return packet;
        }

        [Fact]
        public void GetRequestEncodesToBerAndDecodesBack()
        {
            byte[] encoded = GetRequest(1, ".1.3.6.1.2.1.1.5.0").getBERencoding();

            // The library writes every INTEGER in four bytes, so version 1, request ID 1 and the
            // two zero error fields each take 02 04 and four value bytes. The OID starts with 2B,
            // which is 40 × 1 + 3 for its first two sub-identifiers, and a request's value is the
            // NULL 05 00.
            byte[] expected = T(0x30,
                B(0x02, 0x04, 0, 0, 0, 1),
                T(0x04, B('p', 'u', 'b', 'l', 'i', 'c')),
                T(0xA0,
                    B(0x02, 0x04, 0, 0, 0, 1), B(0x02, 0x04, 0, 0, 0, 0), B(0x02, 0x04, 0, 0, 0, 0),
                    T(0x30, T(0x30, T(0x06, B(0x2B, 6, 1, 2, 1, 1, 5, 0)), B(0x05, 0)))));
            Assert.Equal(expected, encoded);

            SNMPPacket decoded = Decode(encoded);
            Assert.Equal(snmpVersion.two, decoded.getVersion());
            Assert.Equal("public", decoded.getCommunity());
            GetPDU pdu = (GetPDU)decoded.getPDU(typeof(GetPDU));
            Assert.Equal(1, pdu.getRequestID());
            VarBindList varBinds = pdu.getVarBindList();
            Assert.Equal(1, varBinds.getVarBindCount());
            Assert.Equal(".1.3.6.1.2.1.1.5.0", varBinds.getVarBind(0).getOID());
            // The NULL value of a request decodes to null.
            Assert.Null(varBinds.getVarBind(0).getValue());
        }

        [Fact]
        public void ResponseValuesDecodeByTheirApplicationTypes()
        {
            // This response uses the shortest INTEGER forms, which decoding must accept. Request
            // ID 01 00 is 256, error status 2 reads as No Such Name, and error index is 4. Each
            // value carries an application tag: 43 TimeTicks with 01 E2 40 = 123456, 41 Counter32
            // with a leading zero byte so FF FF FF FF stays unsigned, and 40 IpAddress with four
            // address bytes.
            byte[] response = T(0x30,
                B(0x02, 0x01, 0x00),
                T(0x04, B('p', 'u', 'b')),
                T(0xA2,
                    B(0x02, 0x02, 0x01, 0x00), B(0x02, 0x01, 0x02), B(0x02, 0x01, 0x04),
                    T(0x30,
                        T(0x30, T(0x06, B(0x2B, 6, 1, 2, 1, 1, 3, 0)), B(0x43, 0x03, 0x01, 0xE2, 0x40)),
                        T(0x30, T(0x06, B(0x2B, 6, 1, 2, 1, 2, 2, 1, 10, 1)), B(0x41, 0x05, 0x00, 0xFF, 0xFF, 0xFF, 0xFF)),
                        T(0x30, T(0x06, B(0x2B, 6, 1, 4, 1, 0x86, 0x48, 1)), B(0x40, 0x04, 10, 0, 0, 1)),
                        T(0x30, T(0x06, B(0x2B, 6, 1, 2, 1, 1, 1, 0)), T(0x04, B('s', 'r', 'v', '1'))),
                        T(0x30, T(0x06, B(0x2B, 6, 1, 4, 1, 0x86, 0x48, 3)), B(0x02, 0x01, 0xFB)))));

            SNMPPacket packet = Decode(response);
            // A version field of 0 is SNMP version 1.
            Assert.Equal(snmpVersion.one, packet.getVersion());
            ResponsePDU pdu = (ResponsePDU)packet.getPDU(typeof(ResponsePDU));
            Assert.Equal(256, pdu.getRequestID());
            Assert.Equal("No Such Name", SNMPmanager.errorString(pdu.getErrorStatus()));
            Assert.Equal(4, pdu.getErrorIndex());
            // A status code with no name falls back to Unknown Error followed by the number.
            Assert.Equal("Unknown Error 25", SNMPmanager.errorString(25));
            VarBindList varBinds = pdu.getVarBindList();
            Assert.Equal(123456u, varBinds.getVarBind(0).getValue());
            Assert.Equal(4294967295u, varBinds.getVarBind(1).getValue());
            // 86 48 is base-128 with the high bit marking continuation: 6 × 128 + 72 = 840.
            Assert.Equal(".1.3.6.1.4.1.840.1", varBinds.getVarBind(2).getOID());
            Assert.Equal("10.0.0.1", varBinds.getVarBind(2).getValue());
            Assert.Equal("srv1", varBinds.getVarBind(3).getValue());
            // A negative INTEGER in its shortest form, one byte.
            Assert.Equal(-5, varBinds.getVarBind(4).getValue());
        }

        [Fact]
        public void TrapV1RoundTripsItsFields()
        {
            VarBindList varBinds = new VarBindList();
            varBinds.addVarBind(".1.3.6.1.2.1.1.5.0");
            TrapV1PDU trap = new TrapV1PDU();
            // 3000000000 is above int.MaxValue, so the round trip checks that TimeTicks keep their
            // full unsigned range.
            trap.buildPDU(".1.3.6.1.4.1.840.2", "192.168.1.10", (int)genericTrap.enterpriseSpecific, 7, 3000000000u, varBinds);
            SNMPPacket packet = new SNMPPacket();
            packet.buildPacket(snmpVersion.one, "traps", trap);

            TrapV1PDU decoded = (TrapV1PDU)Decode(packet.getBERencoding()).getPDU(typeof(TrapV1PDU));
            Assert.Equal(".1.3.6.1.4.1.840.2", decoded.getEnterpriseOID());
            Assert.Equal("192.168.1.10", decoded.getSourceIPAddress());
            // enterpriseSpecific comes back as generic trap 6.
            Assert.Equal(6, decoded.getGenericTrapID());
            Assert.Equal(7, decoded.getSpecifiTrapID());
            Assert.Equal(3000000000u, decoded.getTimeTicks());
            Assert.Equal(".1.3.6.1.2.1.1.5.0", decoded.getVarBindList().getVarBind(0).getOID());
        }

        [Fact]
        public void LongValuesUseLongFormLengths()
        {
            string text = new string('a', 300);
            SNMPOctetString octets = new SNMPOctetString();
            octets.setValue(text);
            byte[] encoded = octets.getBERencoding();
            // 84 says four length bytes follow, and 00 00 01 2C is 300; the whole encoding is 1
            // tag byte, 5 length bytes and 300 contents bytes, 306 in all.
            Assert.Equal(B(0x04, 0x84, 0, 0, 0x01, 0x2C), encoded.Take(6).ToArray());
            Assert.Equal(306, encoded.Length);

            // An agent may send the shorter long form, 82 01 2C.
            byte[] received = B(0x30, 0x82, 0x01, 0x30, 0x04, 0x82, 0x01, 0x2C).Concat(encoded.Skip(6)).ToArray();
            // Both declared lengths use two length bytes: 01 2C is the 300-byte string, and 01 30
            // is 304, the string's 4 header bytes plus its contents.
            int pos = 0;
            SNMPSequence sequence = new SNMPSequence();
            sequence.build(TLV.createObject(received, ref pos).VALUE);
            Assert.Equal(text, sequence.getSNMPObject(0, typeof(SNMPOctetString)));
        }

        [Theory]
        [InlineData(0x01, "Invalid Primitive Tag")]
        [InlineData(0x44, "Invalid Application Tag")]
        [InlineData(0xA3, "Invalid PDU Tag")]
        [InlineData(0xA8, "Invalid SNMP Tag")]
        public void UnsupportedTagsAreRefused(int tag, string message)
        {
            Exception e = Assert.ThrowsAny<Exception>(() => new SNMPSequence().build(B(tag, 0x01, 0x00)));
            // The tag is appended in decimal with no space, so 0x44 gives Invalid Application
            // Tag68.
            Assert.Equal(message + tag, e.Message);
        }

        [Fact]
        public void MalformedInputIsRefused()
        {
            // Declared length runs past the received bytes.
            Exception e = Assert.ThrowsAny<Exception>(() => new SNMPSequence().build(B(0x30, 0x0A, 0x02, 0x01, 0x05)));
            Assert.Equal("Length Octet length invalid", e.Message);

            // An OID that does not start with 1.3.
            e = Assert.ThrowsAny<Exception>(() => new SNMPSequence().build(B(0x06, 0x02, 0x2A, 0x03)));
            // 2A is 40 × 1 + 2, so this OID starts 1.2.
            Assert.StartsWith("Invalid OID", e.Message);

            // A sub-identifier above two base-128 bytes is not refused: it takes three.
            SNMPOID oid = new SNMPOID();
            // 16384 is 128 × 128, so its base-128 digits are 1, 0, 0 and encode as 81 80 00, with
            // the high bit set on all but the last; with 2B and 6 the contents come to 5 bytes.
            oid.setValue(".1.3.6.16384");
            Assert.Equal(B(0x06, 0x05, 0x2B, 6, 0x81, 0x80, 0x00), oid.getBERencoding());
        }

        [Fact]
        public async Task SendQueryGetsTheAgentsResponse()
        {
            // The agent socket is bound before its task starts, so a request sent before Receive
            // is called waits in the socket instead of being lost.
            using (UdpClient agent = new UdpClient(new IPEndPoint(IPAddress.Loopback, 161)))
            {
                Task answer = Task.Run(() =>
                {
                    IPEndPoint manager = null;
                    byte[] request = agent.Receive(ref manager);
                    GetPDU get = (GetPDU)Decode(request).getPDU(typeof(GetPDU));

                    VarBind value = new VarBind();
                    // The reply echoes the requested OID and, below, the request ID, answering
                    // with the string srv1.
                    value.insertSNMPObject(0, typeof(SNMPOID), get.getVarBindList().getVarBind(0).getOID());
                    value.insertSNMPObject(1, typeof(SNMPOctetString), "srv1");
                    VarBindList varBinds = new VarBindList();
                    varBinds.addVarBind(value);
                    ResponsePDU pdu = new ResponsePDU();
                    pdu.buildPDU(get.getRequestID(), 0, 0, varBinds);
                    SNMPPacket reply = new SNMPPacket();
                    reply.buildPacket(snmpVersion.two, "public", pdu);
                    byte[] bytes = reply.getBERencoding();
                    agent.Send(bytes, bytes.Length, manager);
                });

                SNMPPacket received = SNMPmanager.sendQuery("127.0.0.1", GetRequest(42, ".1.3.6.1.2.1.1.5.0"));
                // Awaiting the agent after sendQuery rethrows any exception from its task, such as
                // a failed decode of the request.
                await answer;

                ResponsePDU response = (ResponsePDU)received.getPDU(typeof(ResponsePDU));
                Assert.Equal(42, response.getRequestID());
                Assert.Equal("srv1", response.getVarBindList().getVarBind(0).getValue());
            }
        }

        [Fact]
        public async Task ReceiveTrapReturnsTheTrapSent()
        {
            VarBindList varBinds = new VarBindList();
            varBinds.addVarBind(".1.3.6.1.2.1.1.5.0");
            TrapV2PDU trap = new TrapV2PDU();
            trap.buildPDU(9, 0, 0, varBinds);
            SNMPPacket packet = new SNMPPacket();
            packet.buildPacket(snmpVersion.two, "traps", trap);
            byte[] bytes = packet.getBERencoding();

            Task<SNMPPacket> receiving = Task.Run(() => SNMPmanager.receiveTrap());
            using (UdpClient sender = new UdpClient())
            {
                // The receiver binds on its own thread, so the trap is sent until it is taken.
                for (int i = 0; i < 30 && !receiving.IsCompleted; i++)
                {
                    sender.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Loopback, 162));
                    // Each attempt waits up to 500 ms for the receiver, so the loop gives up after
                    // about 15 seconds; copies sent after the first one is taken go unread.
                    await Task.WhenAny(receiving, Task.Delay(500));
                }
            }

            SNMPPacket received = await receiving;
            Assert.Equal("traps", received.getCommunity());
            // Request ID 9, set when the trap was built, shows the decoded PDU is this trap.
            Assert.Equal(9, ((TrapV2PDU)received.getPDU(typeof(TrapV2PDU))).getRequestID());
        }
    }
}
