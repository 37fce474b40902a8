using System.Linq;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BeltTests
{
    [Fact]
    public void EntriesStayWithinTheSizeBudget()
    {
        for (int n = 0; n < 5; n++)
        {
            Belt belt = new Belt("normal", -350f, -500f);
            // The budget of 100 is spent until 30 or less is left, and an entry takes at most 19.
            Assert.InRange(belt.asteroids.Sum(a => a.size + 10), 70, 88);
            Assert.Equal(belt.asteroids.Count, belt.asteroidCount);
            foreach (Asteroid asteroid in belt.asteroids)
            {
                Assert.Equal("normal", asteroid.type);
                Assert.InRange(asteroid.size, 1, 9);
                Assert.InRange(asteroid.power, 10 * asteroid.size, 10 * asteroid.size + 9);
                Assert.Equal(-500f + 15f * asteroid.size, asteroid.speed, 3);
            }
        }
    }

    [Theory]
    [InlineData("gap")]
    [InlineData("gem")]
    public void GapAndGemBeltsTurnExactlyOneEntry(string type)
    {
        for (int n = 0; n < 5; n++)
        {
            Belt belt = new Belt(type, -350f, -500f);
            Asteroid turned = Assert.Single(belt.asteroids, a => a.type == type);
            Assert.Equal(belt.asteroids.Count - 1, belt.asteroids.Count(a => a.type == "normal"));
            if (type == "gem")
            {
                Assert.InRange(turned.power, 10, 24);
            }
        }
    }
}
