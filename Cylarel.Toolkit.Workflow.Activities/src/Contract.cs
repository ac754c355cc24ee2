namespace Cylarel.Toolkit.Workflow.Activities
{
   using System;
   using System.Diagnostics.Contracts;

   /// <summary>
   /// Routes the assembly's contract preconditions to the contracts runtime in the same assembly, the call that
   /// the Code Contracts binary rewriter would otherwise put in their place.
   /// </summary>
   internal static class Contract
   {
      /// <summary>
      /// Throws <typeparamref name="TException"/> when <paramref name="condition"/> is <strong>false</strong>.
      /// </summary>
      /// <typeparam name="TException">The exception to throw when the condition is false.</typeparam>
      /// <param name="condition">The condition that must hold.</param>
      /// <param name="userMessage">The message to use when the condition does not hold.</param>
      public static void Requires<TException>(bool condition, string userMessage) where TException : Exception
      {
         __ContractsRuntime.Requires<TException>(condition, userMessage, null);
      }
   }
}
