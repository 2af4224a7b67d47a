/*
 * Checks the Messenger classes through their static listener table, each test in a fresh load so
 * no listener carries over between tests. Listeners of the matching type are called on broadcast,
 * removing the last one drops the key, and mismatched types or a required but missing listener
 * throw.
 */
using System;
using Xunit;

// Listen, remove, broadcast with 0-3 arguments; a wrong signature throws; the requiring mode throws with no listener.
public class MessengerTests
{
    [Fact]
    public void ListenRemoveAndBroadcastWithUpToThreeArguments() => Game.Run(() =>
    {
        string got = "";
        Callback zero = () => got += "0";
        Messenger.AddListener("m0", zero);
        Messenger<int>.AddListener("m1", a => got += a);
        Messenger<int, string>.AddListener("m2", (a, b) => got += a + b);
        Messenger<int, string, bool>.AddListener("m3", (a, b, c) => got += a + b + c);
        Messenger.Broadcast("m0");
        Messenger<int>.Broadcast("m1", 1);
        Messenger<int, string>.Broadcast("m2", 2, "x");
        Messenger<int, string, bool>.Broadcast("m3", 3, "y", true);
        // Each listener appends its arguments, so the string records both order and values; the
        // bool prints as True.
        Assert.Equal("012x3yTrue", got);

        Messenger.RemoveListener("m0", zero);
        Messenger.Broadcast("m0");
        Assert.Equal("012x3yTrue", got);
        // Removing the only listener deletes the key; removing from a key never added does not
        // throw.
        Assert.False(MessengerInternal.eventTable.ContainsKey("m0"));
        Messenger.RemoveListener("never", zero);
    });

    [Fact]
    public void WrongSignatureAndMissingRequiredListenerThrow() => Game.Run(() =>
    {
        Messenger<float>.AddListener("blood", v => { });
        Assert.Throws<BroadcastException>(() => Messenger<int>.Broadcast("blood", 1));
        // A key keeps the delegate type of its first listener: broadcasting other argument types
        // throws BroadcastException, and adding another type throws InvalidCastException.
        Assert.Throws<InvalidCastException>(() => Messenger.AddListener("blood", () => { }));
        // With no listener a plain broadcast is silent, while REQUIRE_LISTENER throws.
        Messenger.Broadcast("nobody");
        Assert.Throws<BroadcastException>(() => Messenger.Broadcast("nobody", MessengerMode.REQUIRE_LISTENER));
    });
}
