using System.ComponentModel;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.Tests.Session;

public class SessionLockTests
{
    [Fact]
    public async Task BindableLock_StaysLockedWhenAWaiterTakesItFromTheHolder()
    {
        var bindableLock = new BindableLock();
        var holder = bindableLock.Lock();
        var waiter = bindableLock.LockAsync().AsTask();
        bool held = true;
        // The holder's release pauses while it clears IsLocked, giving the waiter its chance to take the lock.
        ((INotifyPropertyChanging)bindableLock).PropertyChanging += (_, _) =>
        {
            if (held)
            {
                held = false;
                waiter.Wait(TimeSpan.FromMilliseconds(300));
            }
        };

        holder.Dispose();
        using (await waiter)
        {
            Assert.True(bindableLock.IsLocked);
        }
        Assert.False(bindableLock.IsLocked);
    }
}
