/*
 * Adds 28 public completion events to a SOAP web service client proxy (the class derives from
 * SoapHttpClientProtocol), each backed by one private delegate field. Every event has explicit add
 * and remove accessors that build a new invocation list with Delegate.Combine or Delegate.Remove
 * and publish it with Interlocked.CompareExchange. The accessor retries until no other thread has
 * swapped the field in between. Threads can therefore attach and detach handlers without a lock
 * and without overwriting each other's changes. The events share no state: each accessor pair
 * reads and writes only its own field.
 */
namespace Alnotor {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class DataStorage : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        // The backing fields of the events below (their accessors name them).
        private GetLicenseInfoCompletedEventHandler ac;
        /// <summary>
        /// Each field is null while its event has no subscribers and otherwise holds an immutable,
        /// possibly multicast delegate. In the code here the fields are written only through the
        /// CompareExchange calls in the accessors, never by plain assignment.
        /// </summary>
        private SetLicenseCompletedEventHandler ad;
        private PersistAllCompletedEventHandler ae;
        private UpdateAllCompletedEventHandler af;
        private RefreshProductsFileCompletedEventHandler ag;
        private SaveClientErrorLogCompletedEventHandler ah;
        private GetServerErrorsLogCompletedEventHandler ai;
        private GetClientLogNamesCompletedEventHandler aj;
        private GetClientLogCompletedEventHandler ak;
        private PrintLabelWithMappingCompletedEventHandler al;
        private PrintLabelCompletedEventHandler am;
        private GetServerEventsBookCompletedEventHandler an;
        private GetConnectorStateCompletedEventHandler ao;
        private EnableConnectorCompletedEventHandler ap;
        private DisableConnectorCompletedEventHandler aq;
        private InitializeConnectorCompletedEventHandler ar;
        private DeinitializeConnectorCompletedEventHandler at;
        private SetServerEventsBookCompletedEventHandler au;
        private GetServerSessionCompletedEventHandler av;
        private InvokeRemoteMethodCompletedEventHandler aw;
        private InvokeServerMethodCompletedEventHandler ax;
        private GetPalletsBookCompletedEventHandler ay;
        private SetPalletsBookCompletedEventHandler az;
        private GetCurrentDateTimeCompletedEventHandler ba;
        private CheckConnectionCompletedEventHandler bb;
        private NeedExchangeTerminalCompletedEventHandler bc;
        private GetDocumentsForProcessingCompletedEventHandler bd;
        private GetDocumentForProcessingByIdCompletedEventHandler be;
        
        /// <summary>
        /// Uses explicit add and remove accessors instead of a field-like event. The same shape
        /// repeats for every event below, so a change made to one pair needs mirroring in all of
        /// them to keep them alike.
        /// </summary>
        public event GetLicenseInfoCompletedEventHandler GetLicenseInfoCompleted {
            add {
                // Reads the current list once up front. Later passes take their snapshot from
                // CompareExchange's return value instead of reading the field again.
                GetLicenseInfoCompletedEventHandler handler = this.ac;
                GetLicenseInfoCompletedEventHandler original;
                do {
                    original = handler;
                    // Delegate.Combine appends value after the existing entries and returns a new
                    // delegate, leaving original untouched. With original null it returns value
                    // itself, and with value null it returns original.
                    GetLicenseInfoCompletedEventHandler updated = ((GetLicenseInfoCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    // Stores updated only if this.ac still refers to original, and returns
                    // whatever the field held at that moment; that value becomes the next pass's
                    // snapshot.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ac, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                GetLicenseInfoCompletedEventHandler handler = this.ac;
                GetLicenseInfoCompletedEventHandler original;
                do {
                    original = handler;
                    // Delegate.Remove drops the last occurrence of value's invocation list and
                    // returns null when nothing is left. If value is absent or null it returns
                    // original unchanged, so the exchange writes back the same reference and the
                    // loop exits.
                    GetLicenseInfoCompletedEventHandler updated = ((GetLicenseInfoCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ac, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        /// <summary>
        /// Worked example: with this.ad null, adding h1 builds h1. CompareExchange finds null,
        /// stores h1 and returns null, which equals original, so the loop ends after one pass.
        /// Adding h2 next builds the list h1, h2.
        /// </summary>
        public event SetLicenseCompletedEventHandler SetLicenseCompleted {
            add {
                SetLicenseCompletedEventHandler handler = this.ad;
                SetLicenseCompletedEventHandler original;
                do {
                    original = handler;
                    SetLicenseCompletedEventHandler updated = ((SetLicenseCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ad, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                SetLicenseCompletedEventHandler handler = this.ad;
                SetLicenseCompletedEventHandler original;
                do {
                    original = handler;
                    SetLicenseCompletedEventHandler updated = ((SetLicenseCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    // Continuing the example, removing h1 from h1, h2 leaves h2. Removing h2 then
                    // leaves null, returning the field to its no-subscriber state.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ad, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event PersistAllCompletedEventHandler PersistAllCompleted {
            add {
                PersistAllCompletedEventHandler handler = this.ae;
                PersistAllCompletedEventHandler original;
                do {
                    original = handler;
                    PersistAllCompletedEventHandler updated = ((PersistAllCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    // Race trace: threads A and B both read null and build hA and hB. A's exchange
                    // stores hA. B's exchange then finds hA and returns it, so B loops with
                    // original hA and builds hA, hB on the second pass; neither subscription is
                    // lost.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ae, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                PersistAllCompletedEventHandler handler = this.ae;
                PersistAllCompletedEventHandler original;
                do {
                    original = handler;
                    PersistAllCompletedEventHandler updated = ((PersistAllCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    // If another thread's add lands between the snapshot and this exchange, Remove
                    // is reapplied to the longer list on the next pass, so the newly added handler
                    // survives.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ae, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event UpdateAllCompletedEventHandler UpdateAllCompleted {
            add {
                UpdateAllCompletedEventHandler handler = this.af;
                UpdateAllCompletedEventHandler original;
                do {
                    original = handler;
                    // Combine does not deduplicate: subscribing the same handler twice stores it
                    // twice, and it runs twice when the list is invoked.
                    UpdateAllCompletedEventHandler updated = ((UpdateAllCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.af, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                UpdateAllCompletedEventHandler handler = this.af;
                UpdateAllCompletedEventHandler original;
                do {
                    original = handler;
                    // Each remove takes out one copy, so a handler subscribed twice needs two
                    // removals before it leaves the list.
                    UpdateAllCompletedEventHandler updated = ((UpdateAllCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.af, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event RefreshProductsFileCompletedEventHandler RefreshProductsFileCompleted {
            add {
                RefreshProductsFileCompletedEventHandler handler = this.ag;
                RefreshProductsFileCompletedEventHandler original;
                do {
                    original = handler;
                    // Adding null does nothing: Combine returns original, the exchange rewrites
                    // the same reference, and the loop ends on its first pass.
                    RefreshProductsFileCompletedEventHandler updated = ((RefreshProductsFileCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ag, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                RefreshProductsFileCompletedEventHandler handler = this.ag;
                RefreshProductsFileCompletedEventHandler original;
                do {
                    original = handler;
                    // Removing from an event with no subscribers does nothing: Remove(null, value)
                    // yields null, the exchange swaps null for null and returns null, and the loop
                    // ends at once.
                    RefreshProductsFileCompletedEventHandler updated = ((RefreshProductsFileCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ag, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event SaveClientErrorLogCompletedEventHandler SaveClientErrorLogCompleted {
            add {
                SaveClientErrorLogCompletedEventHandler handler = this.ah;
                SaveClientErrorLogCompletedEventHandler original;
                do {
                    original = handler;
                    // The cast is needed because Combine and Remove are declared to return
                    // Delegate. Both inputs here are of this event's delegate type, so the result
                    // is too.
                    SaveClientErrorLogCompletedEventHandler updated = ((SaveClientErrorLogCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ah, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                SaveClientErrorLogCompletedEventHandler handler = this.ah;
                SaveClientErrorLogCompletedEventHandler original;
                do {
                    original = handler;
                    // If value is itself multicast, Remove looks for its whole list as one
                    // contiguous run. Removing h1, h2 from h1, h2, h3 leaves h3, while removing
                    // h1, h3 from that list finds no run and changes nothing.
                    SaveClientErrorLogCompletedEventHandler updated = ((SaveClientErrorLogCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ah, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event GetServerErrorsLogCompletedEventHandler GetServerErrorsLogCompleted {
            add {
                GetServerErrorsLogCompletedEventHandler handler = this.ai;
                GetServerErrorsLogCompletedEventHandler original;
                do {
                    original = handler;
                    // Because Combine appends, code that invokes the delegate held in this.ai runs
                    // handlers in the order they were added.
                    GetServerErrorsLogCompletedEventHandler updated = ((GetServerErrorsLogCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ai, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                GetServerErrorsLogCompletedEventHandler handler = this.ai;
                GetServerErrorsLogCompletedEventHandler original;
                do {
                    original = handler;
                    // Removal keeps the relative order of the remaining handlers: removing h2 from
                    // h1, h2, h3 leaves h1, h3.
                    GetServerErrorsLogCompletedEventHandler updated = ((GetServerErrorsLogCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ai, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        /// <summary>
        /// A reader that copies this.aj into a local before invoking it holds a fixed list. Later
        /// adds or removes replace the field, not the copied delegate, so the copy keeps its
        /// handlers.
        /// </summary>
        public event GetClientLogNamesCompletedEventHandler GetClientLogNamesCompleted {
            add {
                GetClientLogNamesCompletedEventHandler handler = this.aj;
                GetClientLogNamesCompletedEventHandler original;
                do {
                    original = handler;
                    GetClientLogNamesCompletedEventHandler updated = ((GetClientLogNamesCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    // A failed exchange discards updated with no side effect, since building it
                    // changed nothing shared; the retry simply builds a fresh one from the
                    // returned snapshot.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aj, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                GetClientLogNamesCompletedEventHandler handler = this.aj;
                GetClientLogNamesCompletedEventHandler original;
                do {
                    original = handler;
                    GetClientLogNamesCompletedEventHandler updated = ((GetClientLogNamesCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aj, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event GetClientLogCompletedEventHandler GetClientLogCompleted {
            add {
                GetClientLogCompletedEventHandler handler = this.ak;
                GetClientLogCompletedEventHandler original;
                do {
                    original = handler;
                    GetClientLogCompletedEventHandler updated = ((GetClientLogCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    // The loop repeats only when another thread changed this.ak between the
                    // snapshot and the exchange. Without contention each add costs one Combine and
                    // one exchange.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ak, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                GetClientLogCompletedEventHandler handler = this.ak;
                GetClientLogCompletedEventHandler original;
                do {
                    original = handler;
                    // No lock is taken, so a thread removing a handler is never blocked by
                    // another. Under heavy contention it may instead retry several times.
                    GetClientLogCompletedEventHandler updated = ((GetClientLogCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ak, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event PrintLabelWithMappingCompletedEventHandler PrintLabelWithMappingCompleted {
            add {
                PrintLabelWithMappingCompletedEventHandler handler = this.al;
                PrintLabelWithMappingCompletedEventHandler original;
                do {
                    original = handler;
                    PrintLabelWithMappingCompletedEventHandler updated = ((PrintLabelWithMappingCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    // CompareExchange performs its read, comparison and store as one atomic step,
                    // so no other thread's write can fall between its check and its store.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.al, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                PrintLabelWithMappingCompletedEventHandler handler = this.al;
                PrintLabelWithMappingCompletedEventHandler original;
                do {
                    original = handler;
                    // Remove matches handlers by equal target object and method. A new delegate
                    // built from the same instance method on the same object therefore removes an
                    // earlier subscription.
                    PrintLabelWithMappingCompletedEventHandler updated = ((PrintLabelWithMappingCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.al, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event PrintLabelCompletedEventHandler PrintLabelCompleted {
            add {
                PrintLabelCompletedEventHandler handler = this.am;
                PrintLabelCompletedEventHandler original;
                do {
                    original = handler;
                    PrintLabelCompletedEventHandler updated = ((PrintLabelCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    // If value is multicast, Combine appends its whole invocation list:
                    // subscribing the list h1, h2 to an event holding h0 yields h0, h1, h2.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.am, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                PrintLabelCompletedEventHandler handler = this.am;
                PrintLabelCompletedEventHandler original;
                do {
                    original = handler;
                    // Removing that same multicast value later takes h1 and h2 out together,
                    // leaving h0.
                    PrintLabelCompletedEventHandler updated = ((PrintLabelCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.am, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event GetServerEventsBookCompletedEventHandler GetServerEventsBookCompleted {
            add {
                // This first read of this.an is a plain field read. If it returns an outdated
                // value, the exchange fails, hands back the current one and the loop retries. An
                // outdated read costs an extra pass but never loses an update.
                GetServerEventsBookCompletedEventHandler handler = this.an;
                GetServerEventsBookCompletedEventHandler original;
                do {
                    original = handler;
                    GetServerEventsBookCompletedEventHandler updated = ((GetServerEventsBookCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.an, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                GetServerEventsBookCompletedEventHandler handler = this.an;
                GetServerEventsBookCompletedEventHandler original;
                do {
                    original = handler;
                    GetServerEventsBookCompletedEventHandler updated = ((GetServerEventsBookCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    // Interlocked.CompareExchange acts as a full memory fence, so its store is not
                    // reordered with the reads and writes around it.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.an, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event GetConnectorStateCompletedEventHandler GetConnectorStateCompleted {
            add {
                GetConnectorStateCompletedEventHandler handler = this.ao;
                GetConnectorStateCompletedEventHandler original;
                do {
                    original = handler;
                    GetConnectorStateCompletedEventHandler updated = ((GetConnectorStateCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ao, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                GetConnectorStateCompletedEventHandler handler = this.ao;
                GetConnectorStateCompletedEventHandler original;
                do {
                    original = handler;
                    GetConnectorStateCompletedEventHandler updated = ((GetConnectorStateCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ao, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event EnableConnectorCompletedEventHandler EnableConnectorCompleted {
            add {
                EnableConnectorCompletedEventHandler handler = this.ap;
                EnableConnectorCompletedEventHandler original;
                do {
                    original = handler;
                    EnableConnectorCompletedEventHandler updated = ((EnableConnectorCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ap, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                EnableConnectorCompletedEventHandler handler = this.ap;
                EnableConnectorCompletedEventHandler original;
                do {
                    original = handler;
                    EnableConnectorCompletedEventHandler updated = ((EnableConnectorCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    // Trace of a remove racing an add on this.ap, starting from h1, with B
                    // removing h1 while A adds h2. If B stores null first, A's exchange returns
                    // null and A retries with Combine(null, h2). If A stores h1, h2 first, B
                    // retries Remove on that list. Either way the field ends as h2.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ap, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event DisableConnectorCompletedEventHandler DisableConnectorCompleted {
            add {
                DisableConnectorCompletedEventHandler handler = this.aq;
                DisableConnectorCompletedEventHandler original;
                do {
                    original = handler;
                    DisableConnectorCompletedEventHandler updated = ((DisableConnectorCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    // When three threads add at once, each failed exchange means some other
                    // thread's exchange succeeded. So every round makes progress, and all three
                    // handlers end up in this.aq.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aq, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                DisableConnectorCompletedEventHandler handler = this.aq;
                DisableConnectorCompletedEventHandler original;
                do {
                    original = handler;
                    DisableConnectorCompletedEventHandler updated = ((DisableConnectorCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aq, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event InitializeConnectorCompletedEventHandler InitializeConnectorCompleted {
            add {
                InitializeConnectorCompletedEventHandler handler = this.ar;
                InitializeConnectorCompletedEventHandler original;
                do {
                    original = handler;
                    InitializeConnectorCompletedEventHandler updated = ((InitializeConnectorCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ar, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                InitializeConnectorCompletedEventHandler handler = this.ar;
                InitializeConnectorCompletedEventHandler original;
                do {
                    original = handler;
                    InitializeConnectorCompletedEventHandler updated = ((InitializeConnectorCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    // If two threads remove the single copy of h1 from h0, h1, both build h0 and
                    // the first exchange stores it. The second fails, retries Remove on h0, finds
                    // no h1 and writes h0 back, so h1 is removed once.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ar, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event DeinitializeConnectorCompletedEventHandler DeinitializeConnectorCompleted {
            add {
                DeinitializeConnectorCompletedEventHandler handler = this.at;
                DeinitializeConnectorCompletedEventHandler original;
                do {
                    original = handler;
                    DeinitializeConnectorCompletedEventHandler updated = ((DeinitializeConnectorCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    // A swap from h1 to null and back to the same h1 reference between snapshot
                    // and exchange still lets the exchange succeed. The result is correct, because
                    // an identical reference to an immutable delegate means an identical list.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.at, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                DeinitializeConnectorCompletedEventHandler handler = this.at;
                DeinitializeConnectorCompletedEventHandler original;
                do {
                    original = handler;
                    DeinitializeConnectorCompletedEventHandler updated = ((DeinitializeConnectorCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.at, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event SetServerEventsBookCompletedEventHandler SetServerEventsBookCompleted {
            add {
                SetServerEventsBookCompletedEventHandler handler = this.au;
                SetServerEventsBookCompletedEventHandler original;
                do {
                    original = handler;
                    SetServerEventsBookCompletedEventHandler updated = ((SetServerEventsBookCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.au, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                SetServerEventsBookCompletedEventHandler handler = this.au;
                SetServerEventsBookCompletedEventHandler original;
                do {
                    original = handler;
                    SetServerEventsBookCompletedEventHandler updated = ((SetServerEventsBookCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    // Remove drops the last matching copy: removing h1 from h1, h2, h1 leaves h1,
                    // h2, so the earlier copy still runs first.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.au, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event GetServerSessionCompletedEventHandler GetServerSessionCompleted {
            add {
                GetServerSessionCompletedEventHandler handler = this.av;
                GetServerSessionCompletedEventHandler original;
                do {
                    original = handler;
                    GetServerSessionCompletedEventHandler updated = ((GetServerSessionCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    // Combine copies both invocation lists into a new delegate, so each add costs
                    // time and memory in proportion to the current number of subscribers.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.av, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                GetServerSessionCompletedEventHandler handler = this.av;
                GetServerSessionCompletedEventHandler original;
                do {
                    original = handler;
                    GetServerSessionCompletedEventHandler updated = ((GetServerSessionCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.av, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        /// <summary>
        /// When an add and a remove of the same handler h race on an empty field, the order of the
        /// exchanges decides the outcome. If the remove lands first it finds nothing, and the later
        /// add leaves h subscribed. If the add lands first, the remove retries on h and the field
        /// ends null.
        /// </summary>
        public event InvokeRemoteMethodCompletedEventHandler InvokeRemoteMethodCompleted {
            add {
                InvokeRemoteMethodCompletedEventHandler handler = this.aw;
                InvokeRemoteMethodCompletedEventHandler original;
                do {
                    original = handler;
                    InvokeRemoteMethodCompletedEventHandler updated = ((InvokeRemoteMethodCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aw, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                InvokeRemoteMethodCompletedEventHandler handler = this.aw;
                InvokeRemoteMethodCompletedEventHandler original;
                do {
                    original = handler;
                    InvokeRemoteMethodCompletedEventHandler updated = ((InvokeRemoteMethodCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.aw, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event InvokeServerMethodCompletedEventHandler InvokeServerMethodCompleted {
            add {
                InvokeServerMethodCompletedEventHandler handler = this.ax;
                InvokeServerMethodCompletedEventHandler original;
                do {
                    original = handler;
                    InvokeServerMethodCompletedEventHandler updated = ((InvokeServerMethodCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    // Any exception thrown before the exchange leaves this.ax as it was, since the
                    // field changes only through a successful exchange.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ax, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                InvokeServerMethodCompletedEventHandler handler = this.ax;
                InvokeServerMethodCompletedEventHandler original;
                do {
                    original = handler;
                    InvokeServerMethodCompletedEventHandler updated = ((InvokeServerMethodCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ax, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        /// <summary>
        /// The accessors accept only GetPalletsBookCompletedEventHandler. A handler typed for
        /// another event cannot be combined here, even with a matching signature, without first
        /// building a delegate of this type.
        /// </summary>
        public event GetPalletsBookCompletedEventHandler GetPalletsBookCompleted {
            add {
                GetPalletsBookCompletedEventHandler handler = this.ay;
                GetPalletsBookCompletedEventHandler original;
                do {
                    original = handler;
                    GetPalletsBookCompletedEventHandler updated = ((GetPalletsBookCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ay, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                GetPalletsBookCompletedEventHandler handler = this.ay;
                GetPalletsBookCompletedEventHandler original;
                do {
                    original = handler;
                    GetPalletsBookCompletedEventHandler updated = ((GetPalletsBookCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ay, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event SetPalletsBookCompletedEventHandler SetPalletsBookCompleted {
            add {
                SetPalletsBookCompletedEventHandler handler = this.az;
                SetPalletsBookCompletedEventHandler original;
                do {
                    original = handler;
                    SetPalletsBookCompletedEventHandler updated = ((SetPalletsBookCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.az, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                SetPalletsBookCompletedEventHandler handler = this.az;
                SetPalletsBookCompletedEventHandler original;
                do {
                    original = handler;
                    // Removing h2 from h1, h2, h3 while another thread appends h4 ends as h1, h3,
                    // h4 whichever exchange lands first. If the append wins, Remove is redone on
                    // h1, h2, h3, h4.
                    SetPalletsBookCompletedEventHandler updated = ((SetPalletsBookCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.az, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event GetCurrentDateTimeCompletedEventHandler GetCurrentDateTimeCompleted {
            add {
                GetCurrentDateTimeCompletedEventHandler handler = this.ba;
                GetCurrentDateTimeCompletedEventHandler original;
                do {
                    original = handler;
                    GetCurrentDateTimeCompletedEventHandler updated = ((GetCurrentDateTimeCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    // Each pass allocates one new delegate, so a thread that retries k times
                    // leaves k minus one unused delegates for the garbage collector.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ba, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                GetCurrentDateTimeCompletedEventHandler handler = this.ba;
                GetCurrentDateTimeCompletedEventHandler original;
                do {
                    original = handler;
                    GetCurrentDateTimeCompletedEventHandler updated = ((GetCurrentDateTimeCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.ba, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event CheckConnectionCompletedEventHandler CheckConnectionCompleted {
            add {
                CheckConnectionCompletedEventHandler handler = this.bb;
                CheckConnectionCompletedEventHandler original;
                do {
                    original = handler;
                    CheckConnectionCompletedEventHandler updated = ((CheckConnectionCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bb, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                CheckConnectionCompletedEventHandler handler = this.bb;
                CheckConnectionCompletedEventHandler original;
                do {
                    original = handler;
                    // Remove on a list of one handler returns null rather than an empty delegate.
                    // After the last removal this.bb is null again, the same state as before any
                    // subscription.
                    CheckConnectionCompletedEventHandler updated = ((CheckConnectionCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bb, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event NeedExchangeTerminalCompletedEventHandler NeedExchangeTerminalCompleted {
            add {
                NeedExchangeTerminalCompletedEventHandler handler = this.bc;
                NeedExchangeTerminalCompletedEventHandler original;
                do {
                    original = handler;
                    NeedExchangeTerminalCompletedEventHandler updated = ((NeedExchangeTerminalCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    // The exchange compares references, and a null original matches a null field,
                    // so the first subscription lands without any special case for the empty
                    // state.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bc, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                NeedExchangeTerminalCompletedEventHandler handler = this.bc;
                NeedExchangeTerminalCompletedEventHandler original;
                do {
                    original = handler;
                    NeedExchangeTerminalCompletedEventHandler updated = ((NeedExchangeTerminalCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bc, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        public event GetDocumentsForProcessingCompletedEventHandler GetDocumentsForProcessingCompleted {
            add {
                GetDocumentsForProcessingCompletedEventHandler handler = this.bd;
                GetDocumentsForProcessingCompletedEventHandler original;
                do {
                    original = handler;
                    GetDocumentsForProcessingCompletedEventHandler updated = ((GetDocumentsForProcessingCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    // Success is detected by the exchange returning original, not by reading
                    // this.bd afterwards. Another thread may already have replaced the field again
                    // by then.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bd, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                GetDocumentsForProcessingCompletedEventHandler handler = this.bd;
                GetDocumentsForProcessingCompletedEventHandler original;
                do {
                    original = handler;
                    GetDocumentsForProcessingCompletedEventHandler updated = ((GetDocumentsForProcessingCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bd, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
        
        /// <summary>
        /// Follows the same retry rule as every event above. Its exchanges target only this.be, so
        /// they never conflict with subscriptions to the other events.
        /// </summary>
        public event GetDocumentForProcessingByIdCompletedEventHandler GetDocumentForProcessingByIdCompleted {
            add {
                GetDocumentForProcessingByIdCompletedEventHandler handler = this.be;
                GetDocumentForProcessingByIdCompletedEventHandler original;
                do {
                    original = handler;
                    GetDocumentForProcessingByIdCompletedEventHandler updated = ((GetDocumentForProcessingByIdCompletedEventHandler)(System.Delegate.Combine(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.be, updated, original);
                }
                while ((object)original != (object)handler);
            }
            remove {
                GetDocumentForProcessingByIdCompletedEventHandler handler = this.be;
                GetDocumentForProcessingByIdCompletedEventHandler original;
                do {
                    original = handler;
                    GetDocumentForProcessingByIdCompletedEventHandler updated = ((GetDocumentForProcessingByIdCompletedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.be, updated, original);
                }
                while ((object)original != (object)handler);
            }
        }
    }
}
