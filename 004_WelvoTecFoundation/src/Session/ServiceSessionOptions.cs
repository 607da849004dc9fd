using WelvoTec.Foundation.Protobuf;
using WelvoTec.Foundation.Session.Serialization;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Options used by a <see cref="ServiceSession"/>.
/// </summary>
public class ServiceSessionOptions : ServiceProcessSessionOptions
{
	/// <summary>
	/// Gets or sets the name of the Windows service to profile.
	/// </summary>
	/// <value>
	/// The service name.
	/// </value>
	public string? ServiceName { get; set; }

	/// <summary>
	/// <para>Gets or sets the command line arguments used to start the service.</para>
	/// </summary>
	/// <value>
	/// The service arguments. <see langword="null"/> if there are none.
	/// </value>
	public string? Arguments { get; set; }

	/// <inheritdoc/>
	public override string? Title => !string.IsNullOrEmpty(ServiceName) ? string.Format(Strings.ServiceSessionTitle, ServiceName) : null;

	internal ServiceSessionOptions(ProfilerSessionOptionsMessage message)
		: base(message)
	{
		// ServiceProcessOptions was already checked by the base constructor, so only the nested
		// message is checked here.
		if (message.ServiceProcessOptions.ServiceOptions == null)
			throw new ArgumentException("ServiceOptions is null.", nameof(message));

		var serviceOptions = message.ServiceProcessOptions.ServiceOptions;

		// Empty strings in the message stand for null, mirroring the empty strings written by
		// FillMessage.
		ServiceName = serviceOptions.ServiceName.EmptyStringToNull();
		Arguments = serviceOptions.Arguments.EmptyStringToNull();
	}

	/// <summary>
	/// <para>Initializes a new instance of the <see cref="ServiceSessionOptions"/> class.</para>
	/// </summary>
	public ServiceSessionOptions()
	{
	}

	private protected override void FillMessage(ProfilerSessionOptionsMessage message)
	{
		ArgumentNullException.ThrowIfNull(message);

		base.FillMessage(message);

		// Must run after base.FillMessage, which creates the ServiceProcessOptions this assigns
		// into.
		message.ServiceProcessOptions.ServiceOptions = new ServiceSessionOptionsMessage
		{
			ServiceName = ServiceName ?? string.Empty,
			Arguments = Arguments ?? string.Empty,
		};
	}

	/// <inheritdoc/>
	public override ProfilerSession CreateSession()
	{
		return new ServiceSession(this);
	}
}
