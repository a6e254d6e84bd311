#!/usr/bin/env bash
# Builds the library and the tests, then runs the tests with the xunit console
# runner under Mono (xvfb-run gives the WinForms controls a display).
set -eo pipefail
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -nologo -v q
dotnet build example/Example.csproj -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
status=0
xvfb-run -a mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow "$@" | tee "$log" || status=$?
# the closing line in the plain form: N passed, N failed
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log" |
  awk '{ print "tests: " $1-$2-$3-$4 " passed, " $2+$3 " failed, " $4 " skipped" }'
rm -f "$log"
exit $status
