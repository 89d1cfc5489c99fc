using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading.Tasks;
using Xunit;

namespace MinoTia.EVS.CTSEdit.Tests
{
    public class VocabularyDomainTests : DatabaseTest
    {
        readonly EditVocabularyDomain _domains = new EditVocabularyDomain();

        [Fact]
        public void TheStartedProgramStoresADomainThatAClientSends()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // on a thread of its own: under Mono, hosting and calling a service leave a finished TransactionScope
            // as the ambient transaction of the thread that opened the hosts
            Task.Factory.StartNew(() =>
            {
                var hosts = Program.Open("http://localhost:" + port + "/CTSEdit/");
                new ChannelFactory<IEditVocabularyDomain>(new BasicHttpBinding(), "http://localhost:" + port + "/CTSEdit/VocabularyDomain")
                    .CreateChannel().Insert(ListOf("ActStatus"), ListOf("status of an act"), ListOf(""));
                hosts.ForEach(host => host.Close());
            }, TaskCreationOptions.LongRunning).Wait();
            Assert.Equal("ActStatus|status of an act|", Sql("SELECT name || '|' || description || '|' || ifnull(restricts_domain, '') FROM vocabulary_domain"));
        }

        [Fact]
        public void UdateAndDelete()
        {
            _domains.Insert(ListOf("Act", "ActStatus"), ListOf("", ""), ListOf("", ""));
            _domains.Udate(ListOf("ActStatus"), ListOf("new"), ListOf("Act"));
            Assert.Equal("new|Act", Sql("SELECT description || '|' || restricts_domain FROM vocabulary_domain WHERE name = 'ActStatus'"));
            _domains.Delete(ListOf("ActStatus"));
            Assert.Equal("Act", Sql("SELECT group_concat(name) FROM vocabulary_domain"));
            Assert.Throws<FaultException<UnexpectedError>>(() => _domains.Delete(ListOf("ActStatus")));
        }

        [Fact]
        public void InsertRefusesAnUnknownRestrictedDomainOrUnequalCountsAndStoresNothing()
        {
            Assert.Equal(ExceptionType.InvalidVocabularyDomain, Fault(() => _domains.Insert(ListOf("A", "B"), ListOf("", ""), ListOf("", "Nowhere"))));
            Assert.Equal(ExceptionType.InvalidVocabularyDomain, Fault(() => _domains.Insert(ListOf("A", "A"), ListOf("", ""), ListOf("", ""))));
            Assert.Throws<FaultException<UnexpectedNumberOfAttributes>>(() => _domains.Insert(ListOf("A"), ListOf("", ""), ListOf("")));
            Assert.Equal("0", Sql("SELECT count(*) FROM vocabulary_domain"));
        }
    }
}
