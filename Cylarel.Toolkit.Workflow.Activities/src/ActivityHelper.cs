namespace Cylarel.Toolkit.Workflow.Activities
{
   using System;
   using System.Collections.Generic;
   using System.Diagnostics.Contracts;
   using System.Linq;

   /// <summary>
   /// Provides helper methods which support the activities assembly.
   /// </summary>
   internal static class ActivityHelper
   {
      /// <summary>
      /// Generates the display name for the specified <paramref name="activityType"/>.
      /// </summary>
      /// <param name="activityType">The activity type designer for which the display name should be generated.</param>
      /// <param name="argumentCount">The number of generic argument type parameters supplied to the activity that should be included in the generated name.</param>
      /// <returns>The display name of the activity.</returns>
      /// <exception cref="ArgumentNullException">
      /// Thrown when the value of argument <paramref name="activityType"/> is <strong>Null</strong>.
      /// </exception>
      public static string GenerateDisplayName(Type activityType, GenericArgumentCount argumentCount)
      {
         Contract.Requires<ArgumentNullException>(activityType != null, "activityType != null");

         string displayName = activityType.Name;
         int aritySeparator = displayName.IndexOf('`');

         if (aritySeparator > -1)
         {
            displayName = displayName.Substring(0, aritySeparator);
         }

         if (activityType.IsGenericType)
         {
            IEnumerable<string> argumentNames = activityType.GetGenericArguments().Take((int)argumentCount).Select(argument => GenerateDisplayName(argument, (GenericArgumentCount)argument.GetGenericArguments().Length));

            displayName += "<" + String.Join(", ", argumentNames) + ">";
         }

         return displayName;
      }
   }
}
