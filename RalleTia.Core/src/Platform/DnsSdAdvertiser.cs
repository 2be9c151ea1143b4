using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using RalleTia.Core.Diagnostics;
using RalleTia.Core.Net;
using RalleTia.Core.Protocol;

namespace RalleTia.Core.Platform;

/// <summary>
/// Registers the _norrovan5._tcp service through dnsapi's DnsServiceRegister.
///
/// Register is asynchronous: its outcome arrives in a callback on a system thread, and
/// none of the native state is reclaimed until the registration is over.
///
/// <see cref="RegisterAsync"/> holds until the first outcome is in. Failures live here and
/// not in the listener, so one that comes late does not arrive at a later session's
/// dispatcher.
/// </summary>
public sealed partial class DnsSdAdvertiser : IServiceAdvertiser
{
  private const string Log = "transfer.advertiser";

  /// <summary>Win32 ERROR_TIMEOUT.</summary>
  private const uint ErrorTimeout = 1460;

  internal const int MaxAttempts = 10;

  private readonly string _serviceType;
  private readonly Lock _lock = new();

  /// <summary>
  /// The attempt <see cref="RegisterAsync"/> is for, from the first call until it returns.
  /// <see cref="Unregister"/> cancels it.
  /// </summary>
  private CancellationTokenSource? _registering;

  /// <summary>The registration that deregistration and callback resolution apply to.</summary>
  private Registration? _current;

  public DnsSdAdvertiser() : this(TransferProtocol.ServiceType) { }

  internal DnsSdAdvertiser(string serviceType) => _serviceType = serviceType;

  /// <summary>
  /// The instance name that was actually accepted, which can differ from the one passed
  /// in. Null until the first registration succeeds.
  /// </summary>
  public string? RegisteredName { get; private set; }

  /// <summary>
  /// Registers under <paramref name="instanceName"/> and completes once the first outcome
  /// arrives. A failed attempt is retried under " (2)" through " (<see cref="MaxAttempts"/>)".
  /// The wait for each outcome is bounded by <see cref="RegisterTimeout"/>.
  /// </summary>
  public async Task RegisterAsync(string instanceName, int port,
      IReadOnlyDictionary<string, string> txt, CancellationToken cancellationToken)
  {
    // Any earlier registration is withdrawn and any earlier RegisterAsync is cancelled before this
    // one claims _registering.
    Unregister();

    var registering = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
    lock (_lock) _registering = registering;

    try
    {
      // A withdrawn registration of the same name still coming down could make the new one
      // conflict and fall back to a numbered name. Waiting for it first avoids that.
      await Registration.WithdrawalsAsync(registering.Token).ConfigureAwait(false);

      for (int attempt = 1; ; attempt++)
      {
        var label = Label(instanceName, attempt);
        var status = await RegisterOnceAsync(label, port, txt, registering).ConfigureAwait(false);
        if (status == 0) return;

        TransferLog.Error(Log, $"registering \"{label}\" failed with {status}");

        if (attempt == MaxAttempts)
          throw new DnsSdException("DnsServiceRegister", status);
      }
    }
    finally
    {
      // The field is cleared only if it still holds this source, because a newer RegisterAsync may
      // already have replaced it.
      lock (_lock) { if (_registering == registering) _registering = null; }
      registering.Dispose();
    }
  }

  /// <summary>
  /// One DnsServiceRegister attempt: 0 when it was registered, otherwise the status the
  /// completion reported.
  /// </summary>
  private async Task<uint> RegisterOnceAsync(string label, int port,
      IReadOnlyDictionary<string, string> txt, CancellationTokenSource registering)
  {
    var (registration, status) = Registration.Start(
      label + "." + DnsApi.QueryName(_serviceType), port, txt);

    if (registration == null)
      throw new DnsSdException("DnsServiceRegister", status);

    bool current;
    lock (_lock)
    {
      // Unregister or a newer RegisterAsync may have replaced _registering while Start ran. The
      // registration becomes current only if this attempt is still the live one.
      current = _registering == registering;
      if (current) _current = registration;
    }
    if (!current)
    {
      // The attempt is stale, so it is withdrawn at once; otherwise nothing would ever take it
      // down.
      registration.Withdraw();
      throw new OperationCanceledException(registering.Token);
    }

    string? name;
    try
    {
      (status, name) = await registration.Registered.WaitAsync(
        RegisterTimeout, registering.Token).ConfigureAwait(false);
    }
    catch (Exception ex) when (ex is TimeoutException or OperationCanceledException)
    {
      // A timeout or cancellation withdraws the pending request. If its success arrives later, the
      // Completed callback takes it down.
      Drop(registration);

      if (ex is TimeoutException)
        throw new DnsSdException("DnsServiceRegister", ErrorTimeout);
      throw;
    }

    if (status != 0)
    {
      Drop(registration);
      return status;
    }

    string? registered = null;
    lock (_lock)
    {
      // An Unregister that arrived meanwhile has already withdrawn the registration.
      if (_current == registration)
        registered = RegisteredName = name == null
          ? label
          : DnsSdNames.InstanceLabel(name);
    }
    // An Unregister that came in during the wait cleared _current, so the success is reported as a
    // cancellation and not as a registered name.
    if (registered == null) throw new OperationCanceledException(registering.Token);

    TransferLog.Info(Log, $"registered \"{registered}\" on port {port}");

    return 0;
  }

  /// <summary>
  /// Forgets the registration if it is the current one and withdraws it.
  /// </summary>
  private void Drop(Registration registration)
  {
    lock (_lock) if (_current == registration) _current = null;

    registration.Withdraw();
  }

  /// <summary>
  /// Withdraws the current registration and cancels a <see cref="RegisterAsync"/> in
  /// progress.
  ///
  /// Does nothing when <see cref="RegisterAsync"/> never completed.
  /// </summary>
  public void Unregister()
  {
    Registration? registration;
    CancellationTokenSource? registering;
    lock (_lock)
    {
      registration = _current;
      registering = _registering;
      _current = null;
      _registering = null;
      RegisteredName = null;
    }

    registration?.Withdraw();

    // The source can be disposed between being read under the lock and being cancelled, when
    // RegisterAsync finishes in between.
    try { registering?.Cancel(); } catch (ObjectDisposedException) { }
  }

  public void Dispose() => Unregister();

  /// <summary>
  /// The instance label for an attempt, within DNS's 63-octet label limit: labels are
  /// length-prefixed, so that is 63 octets and not 63 characters. An empty name falls back
  /// to "Windows PC", and attempts past the first get a " (n)" suffix.
  /// </summary>
  internal static string Label(string name, int attempt = 1)
  {
    // A dot would split the label.
    var sanitized = name.Replace('.', '-').Replace('\\', '-').Trim();
    if (sanitized.Length == 0) sanitized = "Windows PC";

    var suffix = attempt == 1 ? "" : $" ({attempt})";

    // Whole characters only: DNS counts octets, so shorten in octets whatever they encode.
    int max = 63 - System.Text.Encoding.UTF8.GetByteCount(suffix);
    // Octets are counted rather than characters. For example, 30 characters that each take 3
    // octets in UTF-8 come to 90 octets and must be shortened.
    while (System.Text.Encoding.UTF8.GetByteCount(sanitized) > max)
    {
      sanitized = sanitized[..^1];
      // Removing the low surrogate alone would leave an unpaired high surrogate, so the pair is
      // removed whole. The suffix " (10)" is 5 octets, which leaves 58 for the name.
      if (char.IsHighSurrogate(sanitized[^1])) sanitized = sanitized[..^1];
    }

    return sanitized + suffix;
  }

  /// <summary>
  /// Registrations for <paramref name="label"/> not yet taken down, across every instance
  /// of this advertiser.
  /// </summary>
  internal static int Outstanding(string label) => Registration.Outstanding(label);

  /// <summary>
  /// How long <see cref="RegisterAsync"/> waits for the first outcome.
  /// </summary>
  private static readonly TimeSpan RegisterTimeout = TimeSpan.FromSeconds(15);

  /// <summary>
  /// How long earlier registrations are waited on to finish being taken down.
  /// </summary>
  private static readonly TimeSpan WithdrawalWait = TimeSpan.FromSeconds(5);

  /// <summary>
  /// A registration stays allocated this long after it finishes, so that a late callback
  /// cannot reach freed memory.
  /// </summary>
  internal static TimeSpan ReleaseDelay = TimeSpan.FromSeconds(30);

  /// <summary>
  /// One DnsServiceRegister request: the native structures it points at, and the id its
  /// callback context carries to find this object again.
  /// </summary>
  private sealed partial class Registration
  {
    /// <summary>The registration's lifecycle.</summary>
    private enum Step { Registering, Registered, Deregistering, Done }

    private static long _nextId;

    private static readonly Lock Gate = new();
    private static readonly Dictionary<long, Registration> Table = new();

    private readonly long _id;
    private readonly string _serviceName;
    private readonly TaskCompletionSource<(uint Status, string? Name)> _registered = new(
      TaskCreationOptions.RunContinuationsAsynchronously);
    private readonly TaskCompletionSource _finished = new(
      TaskCreationOptions.RunContinuationsAsynchronously);

    private unsafe DnsApi.RegisterRequest* _request;
    private unsafe DnsApi.ServiceInstance* _instance;
    private Step _step = Step.Registering;
    private bool _withdrawn;
    private bool _givenUp;

    private Registration(long id, string serviceName)
    {
      _id = id;
      _serviceName = serviceName;
    }

    public Task<(uint Status, string? Name)> Registered => _registered.Task;

    /// <summary>
    /// Allocates what the registration points at and sends DnsServiceRegister. The
    /// registration is null when building or sending failed, with the status.
    /// </summary>
    public static unsafe (Registration? Registration, uint Status) Start(string serviceName, int port,
        IReadOnlyDictionary<string, string> txt)
    {
      var registration = new Registration(Interlocked.Increment(ref _nextId), serviceName);
      // A build failure returns uint.MaxValue, because there is no native status to report.
      if (!registration.Build(port, txt)) return (null, uint.MaxValue);

      // The entry must be in Table before the send, because the callback can run on another thread
      // before DnsServiceRegister returns.
      lock (Gate) Table[registration._id] = registration;

      uint status = uint.MaxValue;
      try
      {
        status = DnsApi.DnsServiceRegister(registration._request, null);
      }
      finally
      {
        // Anything but pending means no callback will come, so release at once.
        if (status != DnsApi.RequestPending)
        {
          lock (Gate) Table.Remove(registration._id);
          registration.Free();
        }
      }

      return status == DnsApi.RequestPending
        ? (registration, 0u)
        : (null, status == 0 ? uint.MaxValue : status);
    }

    /// <summary>
    /// The low bit tells the two completions apart and the rest is the table id. Id 5 gives context
    /// 10 for registering and 11 for deregistering.
    /// </summary>
    private unsafe void* Context(bool deregistering)
      => (void*)(_id << 1 | (deregistering ? 1 : 0));

    /// <summary>
    /// Withdraws the registration once. When it is not registered yet, the completion
    /// callback takes it down instead.
    /// </summary>
    public void Withdraw()
    {
      Step step;

      lock (Gate)
      {
        // A second Withdraw returns here, so Deregister or Finish runs at most once from this
        // path.
        if (_withdrawn) return;
        _withdrawn = true;

        if (_step != Step.Registered) return;
        step = _step = TakeDown();
      }

      if (step == Step.Deregistering) Deregister();
      else Finish();
    }

    /// <summary>
    /// Done when another registered one carries the same service name, otherwise
    /// Deregistering.
    /// </summary>
    private Step TakeDown()
    {
      // Deregistration is not sent when another registered one carries the same service name,
      // since it would take that one down too; the registration is then treated as finished
      // without a native call. One still registering does not hold the name yet.
      var takenOver = Table.Values.Any(other =>
        other != this && !other._withdrawn && other._step == Step.Registered
        && string.Equals(other._serviceName, _serviceName, StringComparison.OrdinalIgnoreCase));

      return takenOver ? Step.Done : Step.Deregistering;
    }

    private unsafe void Deregister()
    {
      _request->QueryContext = Context(deregistering: true);

      uint status = DnsApi.DnsServiceDeRegister(_request, null);
      if (status == DnsApi.RequestPending) return;

      TransferLog.Error(Log, $"DnsServiceDeRegister failed: {status}");

      lock (Gate)
      {
        // The step is checked again because a completion may already have moved it to Done. That
        // avoids a second Finish.
        if (_step != Step.Deregistering) return;
        _step = Step.Done;
      }

      Finish();
    }

    /// <summary>
    /// The DnsServiceRegister and DnsServiceDeRegister completion, on a system thread. No
    /// managed exception may leave this (unmanaged code that transitions into managed code
    /// crashes the process), and the instance it is handed is freed here.
    /// </summary>
    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
    private static unsafe void OnComplete(uint status, void* context, DnsApi.ServiceInstance* instance)
    {
      try
      {
        var name = instance != null && instance->InstanceName != null
          ? new string(instance->InstanceName)
          : null;

        // The context is a tagged integer and not a pointer, so a callback for a registration that
        // has already been freed finds nothing in Table and is ignored.
        long token = (long)context;
        Completed(token >> 1, (token & 1) != 0, status, name);
      }
      catch (Exception ex)
      {
        TransferLog.Error(Log, "register callback: " + ex.Message);
      }
      finally
      {
        // The callback may be the only place this instance is seen.
        if (instance != null) DnsApi.DnsServiceFreeInstance(instance);
      }
    }

    private static void Completed(long id, bool deregistering, uint status, string? name)
    {
      Registration registration;
      Step step;
      lock (Gate)
      {
        // Gone means the grace has passed and the request is already freed. The context is
        // compared with the state: a stale registration callback arriving after
        // DnsServiceDeRegister has been sent would otherwise resolve whoever now holds them.
        if (!Table.TryGetValue(id, out registration)) return;
        // Only the callback kind that matches the current step is accepted. A registration
        // completion whose step has moved past Registering is dropped, and so is a deregistration
        // completion whose step is no longer Deregistering.
        if (registration._step != (deregistering ? Step.Deregistering : Step.Registering))
          return;

        // A registration that succeeds after being withdrawn is taken down here, because Withdraw
        // skipped it while it was still Registering. A failed or deregistration completion ends
        // the lifecycle.
        step = registration._step = deregistering || status != 0
          ? Step.Done
          : registration._withdrawn
            ? registration.TakeDown()
            : Step.Registered;
      }

      if (deregistering && status != 0)
        TransferLog.Debug(Log, $"deregister completion status {status}");

      if (!deregistering)
        registration._registered.TrySetResult((status, name));

      // Deregister calls back into dnsapi, so it runs off this system callback thread.
      if (step == Step.Deregistering) Task.Run(registration.Deregister);
      else if (step == Step.Done) registration.Finish();
    }

    /// <summary>
    /// The registration is over: waiters are released at once, and the native structures
    /// are freed after <see cref="ReleaseDelay"/>.
    /// </summary>
    private void Finish()
    {
      _finished.TrySetResult();

      // Freeing is delayed because dnsapi may still reach _request or send a late callback. After
      // the delay, the table entry goes first, so such a callback is dropped before the memory is
      // freed.
      Task.Delay(ReleaseDelay).ContinueWith(_ =>
      {
        lock (Gate) Table.Remove(_id);
        Free();
      }, TaskScheduler.Default);
    }

    private unsafe void Free()
    {
      if (_instance != null) DnsApi.DnsServiceFreeInstance(_instance);

      if (_request != null) NativeMemory.Free(_request);

      _instance = null;
      _request = null;
    }

    /// <summary>
    /// Waits, up to <see cref="WithdrawalWait"/>, for withdrawn registrations to finish
    /// coming down. Those that do not finish in time are given up on and not waited for
    /// again.
    /// </summary>
    public static async Task WithdrawalsAsync(CancellationToken cancellationToken)
    {
      List<Registration> pending;
      lock (Gate)
      {
        // Only withdrawn registrations are waited on. Live ones belong to other advertisers and
        // are not about to go away.
        pending = [.. Table.Values
          .Where(r => r._withdrawn && !r._givenUp && r._step != Step.Done)];
      }

      if (pending.Count == 0) return;

      try
      {
        await Task.WhenAll(pending.Select(r => r._finished.Task))
          .WaitAsync(WithdrawalWait, cancellationToken).ConfigureAwait(false);
      }
      catch (TimeoutException)
      {
        TransferLog.Error(Log, "an earlier registration is still being taken down");

        // Registrations that are given up on are left out of later waits, so one stuck withdrawal
        // cannot delay every RegisterAsync by WithdrawalWait.
        lock (Gate) foreach (var r in pending) r._givenUp = true;
      }
    }

    /// <summary>Registrations for a label not yet taken down.</summary>
    public static int Outstanding(string label)
    {
      lock (Gate)
        return Table.Values.Count(r =>
          r._step != Step.Done && DnsSdNames.InstanceLabel(r._serviceName) == label);
    }
  }
}
