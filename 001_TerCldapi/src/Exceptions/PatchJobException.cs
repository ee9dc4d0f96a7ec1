/*
 * Exception that carries an optional patch job status. Its message reads as failure only for
 * Failed, and as a timeout for every other value, null included.
 */
using System;
using TerCldapi.ApiModels;

namespace TerCldapi.Exceptions
{
   class PatchJobException : Exception
   {
      private PatchJobStatus? _status;

      public PatchJobException(PatchJobStatus? status) : base(MessageFromPatchJobStatus(status))
      {
         _status = status;
      }

      public PatchJobStatus? Status { get => _status; }

      private static string MessageFromPatchJobStatus(PatchJobStatus? status)
      {
         if (status == PatchJobStatus.Failed)
            return $"Patch job failure";

         return $"Patch job timeout";
      }
   }
}
