#!/usr/bin/env bash
# Builds the library, the example and the tests, then runs the tests with xunit's console runner
# under Mono, on an Xvfb display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build example/Example.csproj
dotnet build tests/Garveren.Fenvazo.Tests.csproj
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
out=$(mktemp)
status=0
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Debug/net48/Garveren.Fenvazo.Tests.dll "$@" | tee "$out" || status=$?
# xunit's summary as a plain closing line.
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$out" |
    while read -r total errors failed skipped; do
        echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"
    done
exit $status
