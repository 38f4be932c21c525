/*
 * Adds an extension method that gives a Rider Solution its NCrunchForRiderModel, created on first
 * request.
 */
using JetBrains.Rd;
using JetBrains.Rd.Base;
using JetBrains.Rd.Impl;
using JetBrains.Rd.Tasks;
using JetBrains.Rd.Util;
using JetBrains.Diagnostics;
using JetBrains.Lifetimes;
using JetBrains.Serialization;
using JetBrains.Collections;
using JetBrains.Rd.Reflection;
using JetBrains.Rd.Text;

namespace ReSharperPlugin.NCrunchForRider.Rider.Model
{
  public static class SolutionNCrunchForRiderModelEx
  {
    public static NCrunchForRiderModel GetNCrunchForRiderModel(this JetBrains.Rider.Model.Solution solution)
    {
      // The string is the extension's key, so changing it would create a separate model instead of
      // finding the existing one. The factory runs only when no extension is registered under this
      // key.
      return solution.GetOrCreateExtension("nCrunchForRiderModel", () =>
      {
        return new ReSharperPlugin.NCrunchForRider.Rider.Model.NCrunchForRiderModel();
      }
      );
    }
  }
}
