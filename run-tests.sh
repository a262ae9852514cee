#!/usr/bin/env bash
# Builds the library, the example and the tests, then runs the tests with xunit's console runner
# under Mono, on an Xvfb display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build example/Example.csproj
dotnet build tests/Garveren.Fenvazo.Tests.csproj
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Debug/net48/Garveren.Fenvazo.Tests.dll "$@"
