#!/bin/sh
# Builds every project in the solution, then runs all the xunit tests under Mono.
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Garrirel.slnx -nologo -v q -clp:ErrorsOnly
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
# The Windows Forms dialogs' tests need a display: a virtual one when there is none.
XVFB=""
if [ -z "$DISPLAY" ] && command -v xvfb-run >/dev/null; then
	XVFB="xvfb-run -a"
fi
$XVFB mono "$RUNNER" tests/*/bin/Debug/net48/*.Tests.dll -noappdomain
