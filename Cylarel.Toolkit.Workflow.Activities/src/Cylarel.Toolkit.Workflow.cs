/*
 * Checks preconditions on calls into LINQ, String.Format, Convert, Activator, Type, Collection and
 * Nullable members, then forwards each call to the real library member. Every wrapper tests its
 * conditions through __ContractsRuntime.Requires, which raises the contract-failed event and
 * throws on a false condition. Wrappers that check a receiver object also keep a per-thread depth
 * counter, so their checks stop running once nesting passes four levels. GenericArgumentCount is a
 * separate enum naming the counts one through sixteen.
 */
namespace System.Diagnostics.Contracts
{
    internal static class __ContractsRuntime
    {
        [ThreadStatic]
        internal static int insideContractEvaluation;

        internal static void ReportFailure(System.Diagnostics.Contracts.ContractFailureKind kind, string message, string conditionText, System.Exception inner)
        {
            // A null result from the helper means a handler dealt with the failure, so nothing is
            // thrown and the caller carries on with the original call.
            string stackTrace = System.Diagnostics.Contracts.Internal.ContractHelper.RaiseContractFailedEvent(kind, message, conditionText, inner);
            if (stackTrace != null)
            {
                // The helper's returned text becomes the exception message and the caller's
                // message becomes the user message, so the argument order differs from
                // TriggerFailure's parameter names.
                TriggerFailure(kind, stackTrace, message, conditionText, inner);
            }
        }

        internal static void TriggerFailure(ContractFailureKind kind, string message, string userMessage, string conditionText, Exception inner)
        {
            // Always throws; this method never returns normally.
            throw new ContractException(kind, message, userMessage, conditionText, inner);
        }

        [DebuggerNonUserCode]
        [global::System.Runtime.ConstrainedExecution.ReliabilityContract(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.MayFail)]
        internal static void Requires(bool condition, string message, string conditionText)
        {
            if (!condition)
            {
                ReportFailure(ContractFailureKind.Precondition, message, conditionText, null);
            }
        }

        [DebuggerNonUserCode]
        [global::System.Runtime.ConstrainedExecution.ReliabilityContract(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.MayFail)]
        internal static void Requires<TException>(bool condition, string message, string conditionText) where TException : System.Exception
        {
            if (!condition)
            {
                // Unlike the non-generic overload, this path throws even when the event helper
                // returns null.
                string finalMessage = System.Diagnostics.Contracts.Internal.ContractHelper.RaiseContractFailedEvent(System.Diagnostics.Contracts.ContractFailureKind.Precondition, message, conditionText, null);
                System.Exception ex = null;
                // A two-string constructor is preferred; its parameter order decides which string
                // goes where.
                var constructorInfo = typeof(TException).GetConstructor(new[] { typeof(string), typeof(string) });
                if (constructorInfo != null)
                {
                    var parameters = constructorInfo.GetParameters();
                    // For a constructor whose first parameter is paramName, such as
                    // ArgumentNullException(paramName, message), the caller's message goes first.
                    // Otherwise, as with ArgumentException(message, paramName), the event text
                    // goes first and the caller's message is passed as the parameter name.
                    if (parameters[0].Name == "paramName")
                    {
                        ex = constructorInfo.Invoke(new object[] { message, finalMessage }) as System.Exception;
                    }
                    else
                    {
                        ex = constructorInfo.Invoke(new object[] { finalMessage, message }) as System.Exception;
                    }
                }
                else
                {
                    // Falls back to a constructor taking only the message text.
                    constructorInfo = typeof(TException).GetConstructor(new[] { typeof(string) });
                    if (constructorInfo != null)
                    {
                        ex = constructorInfo.Invoke(new object[] { finalMessage }) as System.Exception;
                    }
                }

                // Reached when no matching constructor exists or the invoked result is not an
                // Exception; an ArgumentException carrying the event text is thrown instead.
                if (ex == null)
                {
                    throw new System.ArgumentException(finalMessage, message);
                }
                else
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Holds the failure kind, user message and condition text in private fields; outside code
        /// sees only the base Message and InnerException.
        /// </summary>
        private class ContractException : System.Exception
        {
            private System.Diagnostics.Contracts.ContractFailureKind _kind;
            private string _userMessage;
            private string _condition;

            internal ContractException(System.Diagnostics.Contracts.ContractFailureKind kind, string failure, string usermsg, string condition, System.Exception inner)
                : base(failure, inner)
            {
                this._kind = kind;
                this._userMessage = usermsg;
                this._condition = condition;
            }
        }
    }
}
namespace System.Diagnostics.Contracts.Wrappers.System.Linq
{
    /// <summary>
    /// Each wrapper reports a null argument as a Precondition failure with the condition text,
    /// before LINQ's own argument checks can run.
    /// </summary>
    internal static class Enumerable
    {
        internal static global::System.Collections.Generic.List<TSource> ToList<TSource>(global::System.Collections.Generic.IEnumerable<TSource> source)
        {
            __ContractsRuntime.Requires(!(source == null), null, "source != null");
            return global::System.Linq.Enumerable.ToList<TSource>(source);
        }

        internal static bool Any<TSource>(global::System.Collections.Generic.IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            __ContractsRuntime.Requires(!(source == null), null, "source != null");
            __ContractsRuntime.Requires(!(predicate == null), null, "predicate != null");
            return global::System.Linq.Enumerable.Any<TSource>(source, predicate);
        }

        internal static bool Any<TSource>(global::System.Collections.Generic.IEnumerable<TSource> source)
        {
            __ContractsRuntime.Requires(!(source == null), null, "source != null");
            return global::System.Linq.Enumerable.Any<TSource>(source);
        }

        /// <summary>
        /// Only nullness is checked here; an empty or multi-element sequence still fails inside
        /// LINQ's Single.
        /// </summary>
        internal static TSource Single<TSource>(global::System.Collections.Generic.IEnumerable<TSource> source)
        {
            __ContractsRuntime.Requires(!(source == null), null, "source != null");
            return global::System.Linq.Enumerable.Single<TSource>(source);
        }

        /// <summary>
        /// The null checks run when Where is called, not later when the deferred sequence is
        /// enumerated.
        /// </summary>
        internal static global::System.Collections.Generic.IEnumerable<TSource> Where<TSource>(global::System.Collections.Generic.IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            __ContractsRuntime.Requires(!(source == null), null, "source != null");
            __ContractsRuntime.Requires(!(predicate == null), null, "predicate != null");
            return global::System.Linq.Enumerable.Where<TSource>(source, predicate);
        }
    }
}
namespace System.Diagnostics.Contracts.Wrappers.System
{
    [Serializable]
    internal static class String
    {
        internal static string Format(IFormatProvider provider, string format, params object[] args)
        {
            __ContractsRuntime.Requires(!(format == null), null, "format != null");
            __ContractsRuntime.Requires(!(args == null), null, "args != null");
            return global::System.String.Format(provider, format, args);
        }
    }

    internal static class Convert
    {
        /// <summary>
        /// A null value passes this check; only the target type must be non-null.
        /// </summary>
        internal static object ChangeType(object value, global::System.Type conversionType, IFormatProvider provider)
        {
            __ContractsRuntime.Requires(!(conversionType == null), null, "conversionType != null");
            return global::System.Convert.ChangeType(value, conversionType, provider);
        }
    }
}
namespace System.Diagnostics.Contracts.Wrappers.System.Collections.ObjectModel
{
    [Serializable]
    internal static class Collection<T>
    {
        internal static T GetItem(global::System.Collections.ObjectModel.Collection<T> x, int index)
        {
            // Bounds checks run only at depth 4 or less; deeper calls skip straight to the
            // indexer, which throws for a bad index on its own.
            if (__ContractsRuntime.insideContractEvaluation <= 4)
            {
                try
                {
                    __ContractsRuntime.insideContractEvaluation++;
                    global::System.Collections.Generic.ICollection<T> @this = x;
                    __ContractsRuntime.Requires(index >= 0, null, "index >= 0");
                    // With a count of 3, index 2 passes and index 3 fails this check.
                    __ContractsRuntime.Requires(index < @this.Count, null, "index < @this.Count");
                }
                finally
                {
                    __ContractsRuntime.insideContractEvaluation--;
                }
            }
            return x[index];
        }
    }
}
namespace System.Diagnostics.Contracts.Wrappers.System
{
    [Serializable]
    internal static class Type
    {
        internal static global::System.Type GetGenericTypeDefinition(global::System.Type x)
        {
            // A null x throws NullReferenceException when IsGenericType is read; the finally block
            // still restores the counter.
            if (__ContractsRuntime.insideContractEvaluation <= 4)
            {
                try
                {
                    __ContractsRuntime.insideContractEvaluation++;
                    __ContractsRuntime.Requires(x.IsGenericType, null, "this.IsGenericType");
                }
                finally
                {
                    __ContractsRuntime.insideContractEvaluation--;
                }
            }
            return x.GetGenericTypeDefinition();
        }

        /// <summary>
        /// The type must be an open definition whose arity matches the arguments.
        /// Dictionary&lt;,&gt; with one type argument fails, since 1 is not 2.
        /// </summary>
        internal static global::System.Type MakeGenericType(global::System.Type x, params global::System.Type[] typeArguments)
        {
            if (__ContractsRuntime.insideContractEvaluation <= 4)
            {
                try
                {
                    __ContractsRuntime.insideContractEvaluation++;
                    __ContractsRuntime.Requires(x.IsGenericTypeDefinition, null, "this.IsGenericTypeDefinition");
                    // A null typeArguments array throws NullReferenceException when Length is
                    // read, before any contract failure is reported.
                    __ContractsRuntime.Requires(typeArguments.Length == x.GetGenericArguments().Length, null, "typeArguments.Length == this.GetGenericArguments().Length");
                }
                finally
                {
                    __ContractsRuntime.insideContractEvaluation--;
                }
            }
            return x.MakeGenericType(typeArguments);
        }
    }

    internal static class Activator
    {
        internal static object CreateInstance(global::System.Type type)
        {
            __ContractsRuntime.Requires(!(type == null), null, "type != null");
            return global::System.Activator.CreateInstance(type);
        }
    }

    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential)]
    internal static class Nullable<T> where T : struct
    {
        /// <summary>
        /// The nullable is passed by reference; HasValue is checked before Value is read, so a null
        /// int? is reported as a "HasValue" failure.
        /// </summary>
        internal static T GetValue(ref T? x)
        {
            if (__ContractsRuntime.insideContractEvaluation <= 4)
            {
                try
                {
                    __ContractsRuntime.insideContractEvaluation++;
                    __ContractsRuntime.Requires(x.HasValue, null, "HasValue");
                }
                finally
                {
                    __ContractsRuntime.insideContractEvaluation--;
                }
            }
            return x.Value;
        }
    }
}
namespace Cylarel.Toolkit.Workflow
{
    /// <summary>
    /// Each member's value equals the count it names, from 1 to 16. There is no zero member, so
    /// default(GenericArgumentCount) is 0, which matches no named value.
    /// </summary>
    public enum GenericArgumentCount
    {
        One = 1,

        Two = 2,

        Three = 3,

        Four = 4,

        Five = 5,

        Six = 6,

        Seven = 7,

        Eight = 8,

        Nine = 9,

        Ten = 10,

        Eleven = 11,

        Twelve = 12,

        Thirteen = 13,

        Fourteen = 14,

        Fifteen = 15,

        Sixteen = 16,
    }
}
