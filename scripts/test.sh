#!/usr/bin/env bash
# Builds the solution and runs its tests against a fresh test database; on a bare machine too, as root.
set -euo pipefail
cd "$(dirname "$0")/.."
. scripts/database.sh TrainingManagerTest
xvfb-run -a dotnet test
