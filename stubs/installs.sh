#!/usr/bin/env bash
# Stand-in for installing the products that the starter add-in looks for (not here): writes into
# Mono's registry the I/O-ASSISTANT's "Release" value and the Software Manager's
# "InstallLocation" (pointing at the stand-in stubs/SoftwareManager/bin/BrarivikSoftwareManager.exe).
# With --remove it deletes them again. Needs mono-devel's csharp shell; HKEY_LOCAL_MACHINE is
# under /etc/mono/registry, so run it as root.
set -e
here=$(cd "$(dirname "$0")" && pwd)
ioa='SOFTWARE\\Brarivik\\Products\\C6B2EC23-8F30-427D-B8F3-72D0B980B549'
tsm='SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{139C3988-BB18-4499-97D8-C3EE6D43C0C2}_is1'
if [ "${1:-}" = "--remove" ]; then
  csharp -e "Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(\"$ioa\", false); Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(\"$tsm\", false);"
else
  csharp -e "Microsoft.Win32.Registry.SetValue(\"HKEY_LOCAL_MACHINE\\\\$ioa\", \"Release\", \"1.0\"); Microsoft.Win32.Registry.SetValue(\"HKEY_LOCAL_MACHINE\\\\$tsm\", \"InstallLocation\", \"$here/SoftwareManager/bin\");"
fi
