/*
 * Checks PYDK_Titan_v01's card protocol over a pty. One test connects to a card and runs
 * measurements, and the other connects to a silent line. connectTitan and the take calls return 1
 * when the card answers, and connectTitan returns 0 when nothing does.
 */
using Xunit;

namespace Jallatia.Tests
{
    /// <summary>PYDK_Titan_v01 against the measurement card stand-in over a pty.</summary>
    public class TitanTests
    {
        [Fact]
        public void TheCardClientMeasuresAndReadsBack()
        {
            using (var card = new StandIn("titan"))
            {
                var titan = new PYDK_Titan_v01();
                Assert.Equal(1, titan.connectTitan(card.Port));
                Assert.Equal("CARD 01234", titan.readCardID());
                TitanStatus status = titan.readStatus();
                Assert.Equal(1234, status.cardID);
                Assert.Equal(0, status.flagSPL);

                Assert.Equal(1, titan.takeSample(1500));
                Assert.Equal(new[] { 1500, 2500, 3500, 4500 }, titan.readSample());
                Assert.Equal(1, titan.takeBackground(200));
                Assert.Equal(new[] { 100, 200, 300, 400 }, titan.readBackground());
                status = titan.readStatus();
                // Both status flags are set after a sample and a background, and sampleNum follows
                // the latest count, 200 from takeBackground.
                Assert.Equal(1, status.flagSPL);
                Assert.Equal(1, status.flagBGD);
                Assert.Equal(200, status.sampleNum);
                Assert.Equal(0, titan.disconnectTitan());
            }
        }

        [Fact]
        public void TheCardClientReportsNoCard()
        {
            using (var silent = new StandIn(null))
            {
                var titan = new PYDK_Titan_v01();
                // With nothing answering, each read falls back to a fixed value: -1 in every
                // sample slot and the text Fail.
                Assert.Equal(0, titan.connectTitan(silent.Port));
                Assert.Equal(0, titan.status());
                Assert.Equal(new[] { -1, -1, -1, -1 }, titan.readSample());
                Assert.Equal("Fail", titan.readCardID());
            }
        }
    }
}
