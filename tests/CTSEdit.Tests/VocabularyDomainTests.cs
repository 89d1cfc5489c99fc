/*
 * Tests the vocabulary domain service both in process and through the real program. One test
 * starts the hosts on a free local port and sends an insert over HTTP. The others check update,
 * delete and the refusal of bad inserts through the stored vocabulary_domain rows.
 */
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading.Tasks;
using Xunit;
using static MinoTia.EVS.CTSEdit.ExceptionType;

namespace MinoTia.EVS.CTSEdit.Tests
{
    public class VocabularyDomainTests : DatabaseTest
    {
        readonly EditVocabularyDomain _domains = new EditVocabularyDomain();

        [Fact]
        public void TheStartedProgramStoresADomainThatAClientSends()
        {
            // Binding to port 0 makes the system choose a free port. The listener is stopped again
            // so the hosts opened below can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string address = "http://localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/CTSEdit/";
            listener.Stop();
            // on a thread of its own, as Mono's WCF leaves a finished TransactionScope on it
            Task.Factory.StartNew(() =>
            {
                var hosts = Program.Open(address);
                // A client channel with the default basic HTTP binding calls the same Insert
                // operation at the VocabularyDomain endpoint under the base address.
                new ChannelFactory<IEditVocabularyDomain>(new BasicHttpBinding(), address + "VocabularyDomain").CreateChannel().Insert(ListOf("Act"), ListOf("d"), ListOf(""));
                hosts.ForEach(host => host.Close());
            }, TaskCreationOptions.LongRunning).Wait();
            // ifnull lets an empty restricts_domain read as "", whether it was stored as NULL or
            // as an empty string.
            Assert.Equal("Act d ", Sql("SELECT name || ' ' || description || ' ' || ifnull(restricts_domain, '') FROM vocabulary_domain"));
        }

        [Fact]
        public void UdateAndDelete()
        {
            _domains.Insert(ListOf("Act", "ActStatus"), ListOf("", ""), ListOf("", ""));
            // Sets ActStatus's description to new and makes it restrict Act.
            _domains.Udate(ListOf("ActStatus"), ListOf("new"), ListOf("Act"));
            Assert.Equal("newAct", Sql("SELECT description || restricts_domain FROM vocabulary_domain WHERE name = 'ActStatus'"));
            _domains.Delete(ListOf("ActStatus"));
            Assert.Equal("Act", Sql("SELECT group_concat(name) FROM vocabulary_domain"));
            // Deleting a domain that is already gone raises a fault with an UnexpectedError
            // detail.
            Fault<UnexpectedError>(() => _domains.Delete(ListOf("ActStatus")));
        }

        [Fact]
        public void InsertRefusals()
        {
            // B restricts an unknown domain, and the count check below shows that A was not stored
            // either.
            Fault(InvalidVocabularyDomain, () => _domains.Insert(ListOf("A", "B"), ListOf("", ""), ListOf("", "Nowhere")));
            // Two descriptions for one name raise a fault whose detail is
            // UnexpectedNumberOfAttributes.
            Fault<UnexpectedNumberOfAttributes>(() => _domains.Insert(ListOf("A"), ListOf("", ""), ListOf("")));
            Assert.Equal("0", Sql("SELECT count(*) FROM vocabulary_domain"));
        }
    }
}
