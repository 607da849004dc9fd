using WelvoTec.Foundation.Session.Serialization;
using WelvoTec.Foundation.Protobuf;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Options used by a <see cref="ServiceProcessSession"/>.
/// </summary>
public abstract class ServiceProcessSessionOptions : ProfilerSessionOptions
{
	/// <summary>
	/// <para>Initializes a new instance of the <see cref="ServiceProcessSessionOptions"/> class.</para>
	/// </summary>
	protected ServiceProcessSessionOptions()
	{
		// New options default to 30 seconds; deserialized options keep a missing timeout as null,
		// meaning no timeout.
		ServiceTimeout = TimeSpan.FromSeconds(30);
	}

	private protected ServiceProcessSessionOptions(ProfilerSessionOptionsMessage message)
		: base(message)
	{
		// Deserialization needs this sub-message; FillMessage always writes it.
		if (message.ServiceProcessOptions == null)
			throw new ArgumentException("ServiceProcessOptions is null.", nameof(message));

		var serviceProcessOptions = message.ServiceProcessOptions;

		// A duration that is not present maps to null, i.e. no timeout.
		ServiceTimeout = serviceProcessOptions.ServiceTimeout?.ToTimeSpan();
	}

	/// <summary>
	/// Gets or sets the timeout to use when interacting with the Windows service to profile.
	/// </summary>
	/// <value>
	/// The timeout. <see langword="null"/> if there should be no timeout.
	/// </value>
	public TimeSpan? ServiceTimeout { get; set; }

	private protected override void FillMessage(ProfilerSessionOptionsMessage message)
	{
		ArgumentNullException.ThrowIfNull(message);

		base.FillMessage(message);

		message.ServiceProcessOptions = new ServiceProcessSessionOptionsMessage
		{
			ServiceTimeout = ServiceTimeout.ToDuration(),
		};
	}
}
